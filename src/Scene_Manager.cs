/*
 * Registers ChangeScene on the assigned button in Start, so a click loads the scene named by
 * sceneName.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Scene_Manager : MonoBehaviour
{
    public Button sceneButton;
    public string sceneName;

    private void Start()
    {
        sceneButton.onClick.AddListener(ChangeScene);
    }

    public void ChangeScene()
    {
        SceneManager.LoadScene(sceneName);
    }
}
