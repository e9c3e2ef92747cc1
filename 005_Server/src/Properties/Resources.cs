namespace Server.Properties
{
    /// <summary>
    /// 程序资源 Properties/Resources.resx (图标 app): 编译时由 resgen 生成 Server.Properties.Resources.resources
    /// </summary>
    internal class Resources
    {
    }
}
