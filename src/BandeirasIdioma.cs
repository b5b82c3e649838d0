/*
 * Gives the current language's flag a pink frame at start and switches the language when a
 * different flag's button is pressed.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Bandeiras do título, na ordem do enum Lingua: [Brasil] [Estados Unidos] [Japão].
/// A do idioma atual fica moldurada e as outras ficam sem moldura.
/// </summary>
public class BandeirasIdioma : MonoBehaviour
{
    private static readonly Color rosa = new Color32(237, 30, 121, 255);
    private static readonly Color semMoldura = new Color32(0, 0, 0, 0);

    public Image[] molduras;

    private void Start()
    {
        // Frame index i is compared with the Lingua value, so molduras must be in the enum's
        // order.
        for (int i = 0; i < molduras.Length; i++)
        {
            molduras[i].color = i == (int)Idioma.Atual ? rosa : semMoldura;
        }
    }

    // Ligado ao botão de cada bandeira, que é quem sabe a lingua.
    public void Trocar(int lingua)
    {
        // Pressing the flag of the current language does nothing, so Idioma.Escolher never runs
        // for an unchanged language.
        if (lingua == (int)Idioma.Atual)
        {
            return;
        }

        Idioma.Escolher((Lingua)lingua);
    }
}
