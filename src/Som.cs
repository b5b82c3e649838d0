/*
 * Mutes audio sources from two switches saved in PlayerPrefs, one for music and one for effects. A
 * toggle flips its saved value and then reapplies both switches to every source in the scene.
 * Objects spawned later must be passed to Aplicar(GameObject) to get the current state. Each
 * source is classed by the name of its mixer group.
 */
using UnityEngine;

/// <summary>
/// Liga e desliga os sons do jogo por preferência do jogador.
/// As preferências ficam no PlayerPrefs; cada fonte de áudio é silenciada conforme o grupo de
/// mixer em que toca.
/// </summary>
public static class Som
{
    /// <summary>O tocador de música do jogo está aberto.</summary>
    public static bool TocadorAberto;

    /// <summary>
    /// A stored 0, or no key at all, means on, so music and effects both start on for a new player.
    /// </summary>
    public static bool MusicaLigada => PlayerPrefs.GetInt("background_music", 0) == 0;
    public static bool EfeitosLigados => PlayerPrefs.GetInt("ambient_sound", 0) == 0;

    public static void AlternarMusica()
    {
        // Writes 1 while music is on and 0 while it is off, so each call flips the switch.
        PlayerPrefs.SetInt("background_music", MusicaLigada ? 1 : 0);
        AplicarTudo();
    }

    public static void AlternarEfeitos()
    {
        PlayerPrefs.SetInt("ambient_sound", EfeitosLigados ? 1 : 0);
        AplicarTudo();
    }

    /// <summary>Aplica as preferências a toda fonte de áudio da cena.</summary>
    public static void AplicarTudo()
    {
        // Inactive sources are included so they are already muted when they are enabled later.
        foreach (var fonte in Object.FindObjectsByType<AudioSource>(FindObjectsInactive.Include, FindObjectsSortMode.None))
        {
            Aplicar(fonte);
        }
    }

    /// <summary>
    /// Aplica as preferências às fontes de um objeto recém criado.
    /// </summary>
    public static void Aplicar(GameObject raiz)
    {
        foreach (var fonte in raiz.GetComponentsInChildren<AudioSource>(true))
        {
            Aplicar(fonte);
        }
    }

    private static void Aplicar(AudioSource fonte)
    {
        // A source with no mixer group falls to the default case and is treated as an effect.
        switch (fonte.outputAudioMixerGroup != null ? fonte.outputAudioMixerGroup.name : "")
        {
            case "Menus":
            case "Game":
            case "Music":
            case "Ingame":
            case "Fase1":
                // Music groups are also muted while TocadorAberto is set, which leaves only the
                // MusicPlayer group audible. A change to TocadorAberto takes effect only at the
                // next Aplicar call.
                fonte.mute = !MusicaLigada || TocadorAberto;
                break;
            case "MusicPlayer":
                fonte.mute = !MusicaLigada;
                break;
            default:
                fonte.mute = !EfeitosLigados;
                break;
        }
    }
}
