using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using UnityEngine;
using ValviRia.Game;

/// <summary>
/// Brings the assets that changed on the asset server into Application.persistentDataPath.
/// </summary>
public class AssetUpdateUI : MonoBehaviour
{
    /// <summary>
    /// The server's list of its files, one "md5  ./path" line each, as md5sum writes it.
    /// </summary>
    public const string AssetListName = "AssetList.txt";

    private static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

    public void BeginCheckAsset(bool isMobileData, List<string> urls, CompleteDelegate onComplete)
    {
        StartCoroutine(CheckAsset(isMobileData, urls, onComplete));
    }

    /// <summary>
    /// The first server that answers is used; onComplete is called only when all its changed files
    /// are here.
    /// </summary>
    private IEnumerator CheckAsset(bool isMobileData, List<string> urls, CompleteDelegate onComplete)
    {
        foreach (string url in urls)
        {
            Debug.Log("检查资源 " + url);
            Task<string> list = http.GetStringAsync(url + AssetListName);
            while (!list.IsCompleted) yield return null;
            if (list.Status != TaskStatus.RanToCompletion)
            {
                Debug.LogWarning(url + " 无响应: " + list.Exception.GetBaseException().Message);
                continue;
            }

            List<string> changed = new List<string>();
            foreach (string line in list.Result.Split('\n', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
            {
                string[] parts = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
                string file = parts[1].StartsWith("./") ? parts[1].Substring(2) : parts[1];
                string localFile = Path.Combine(Application.persistentDataPath, file);
                if (!File.Exists(localFile) || MD5Utils.EncodeFile(localFile) != parts[0])
                {
                    changed.Add(file);
                }
            }
            if (isMobileData && changed.Count > 0)
            {
                Debug.Log("使用移动网络更新 " + changed.Count + " 个文件");
            }

            foreach (string file in changed)
            {
                Task<byte[]> download = http.GetByteArrayAsync(url + file);
                while (!download.IsCompleted) yield return null;
                if (download.Status != TaskStatus.RanToCompletion)
                {
                    Debug.LogError("资源下载失败 " + url + file + ": " + download.Exception.GetBaseException().Message);
                    yield break;
                }
                string localFile = Path.Combine(Application.persistentDataPath, file);
                Directory.CreateDirectory(Path.GetDirectoryName(localFile));
                File.WriteAllBytes(localFile, download.Result);
                Debug.Log("更新资源 " + file);
            }
            onComplete();
            yield break;
        }
        Debug.LogError("没有可用的资源服务器");
    }
}
