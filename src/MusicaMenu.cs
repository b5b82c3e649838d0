/*
 * Keeps a single menu music object alive across the menu and map scenes, and destroys it when any
 * other scene loads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MusicaMenu : MonoBehaviour
{
    static MusicaMenu atual; // Instancia que continua entre as cenas

    void Awake()
    {
        if (atual != null) {
            Destroy(gameObject); // A instancia ja tocando continua
            return;
        }
        atual = this;
        DontDestroyOnLoad(gameObject);
        SceneManager.sceneLoaded += AoCarregar;
    }

    void OnDestroy()
    {
        // Only the kept instance clears the static and unsubscribes, so the next menu load can
        // start the music again.
        if (atual != this)
            return;
        atual = null;
        SceneManager.sceneLoaded -= AoCarregar;
    }

    // Fora do menu e do mapa a musica para
    void AoCarregar(Scene cena, LoadSceneMode modo)
    {
        if (cena.name != Fases.CenaMenu && cena.name != Fases.CenaMapa)
            Destroy(gameObject);
    }
}
