// Stand-in for UnityEngine.SceneManagement: the scripts only import the namespace.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager { }
}
