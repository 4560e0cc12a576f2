/// <summary>
/// 对齐方式
/// </summary>
public enum AdapationType
{
    /// <summary>
    /// Values are implicit ordinals 0 to 3, so reordering renumbers members.
    /// </summary>
    ModifyColumns,          //调整列数不适应
    ModifyColumnsCenter, //调整列数居中适应
    FixedColumns,       //固定列数不适应
    FixedColumnsCenter, //固定列数居中适应
}
