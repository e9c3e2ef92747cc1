namespace Server.Common
{
    /// <summary>
    /// 产品版本, 由配置 ProductName 选定
    /// </summary>
    public enum enumProductVersion
    {
        TALROREX5
    }
}
