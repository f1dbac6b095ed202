using UnityEngine.SceneManagement;

/// <summary>
/// Loads a scene in the background.
/// </summary>
public class AsyncLoad
{
    public static void AsyncLoading(string sceneName)
    {
        SceneManager.LoadSceneAsync(sceneName);
    }
}
