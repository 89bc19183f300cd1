// Stand-in for Unity's Post Processing Stack v1 (UnityEngine.PostProcessing): a plain component, nothing is rendered.
namespace UnityEngine.PostProcessing
{
    public class PostProcessingBehaviour : MonoBehaviour { }
}
