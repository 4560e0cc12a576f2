-- UIManager: the UI canvas's script; it opens the game's scenes.
AssetVersion = "dev"

_G.ScenesID = {
    LoginScenes = "LoginScenes",
}

_G.ScenesManager = {}

function ScenesManager.LoadScenes(scenesID)
    CS.UnityEngine.SceneManagement.SceneManager.LoadScene(scenesID)
end
