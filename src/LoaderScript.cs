using UnityEngine;
using UnityEngine.SceneManagement;
using Racer;

/// <summary>
/// The start on the StartUp object: keeps it across scenes, loads the saved data, applies sound,
/// quality and controls, then opens GameScreen.
/// </summary>
public class LoaderScript : MonoBehaviour
{
    void Awake()
    {
        // StartUpScreen opened again while the kept StartUp lives: this copy only moves on,
        // CurrentBase removes it.
        if (CurrentBase.Instance != null && CurrentBase.Instance.gameObject != gameObject)
        {
            InterfaceScript.Log("[LoaderScript] StartUp zaten yüklü, GameScreen açılıyor.");
            SceneManager.LoadScene("GameScreen");
            return;
        }

        DontDestroyOnLoad(gameObject);
        Scripts.audioManager = GetComponent<AudioManager>();
    }

    void Start()
    {
        InterfaceScript.Log("[LoaderScript] Veriler yükleniyor.");
        Data.Load();
        UserData.Load();

        Scripts.audioManager.MuteSFX(!Data.sfx);
        Scripts.audioManager.MuteMusic(!Data.music);
        Options.SetVisuals();
        Options.SetInputControls();

        SceneManager.LoadScene("GameScreen");
    }
}
