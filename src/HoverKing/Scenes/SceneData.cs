namespace GalroVan.HoverKing.Scenes
{
    /// <summary>
    /// What the loading scene is to open: the scene and the localize key shown while it loads.
    /// </summary>
    public class SceneData
    {
        public string SceneName = string.Empty;
        public string DescriptionName = string.Empty;
    }
}
