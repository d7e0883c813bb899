namespace XenCommon
{
    /// <summary>
    /// A model entry of the model repository (004's local repository list and upload). The callers
    /// only create it and hand it on.
    /// </summary>
    public class XenModel
    {
    }
}
