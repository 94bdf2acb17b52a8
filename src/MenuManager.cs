/*
 * Backs menu buttons: one method loads the scene at build index 0 and the other quits the
 * application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuManager : MonoBehaviour
{
    #region GENERAL METHODS

    public static MenuManager Instance {  get; private set; }

    private void Awake()
    {
        // The first instance to wake keeps the slot; later ones are ignored.
        if(Instance == null) Instance = this;
    }

    private void OnDestroy()
    {
        if(Instance == this) Instance = null;
    }

    #endregion

    public void PlayGame()
    {
        SceneManager.LoadScene(0);
    }

    public void QuitGame()
    {
        Application.Quit();
    }
}
