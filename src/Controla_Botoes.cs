/*
 * Shows or hides the two on-screen arrow buttons. They are hidden when
 * GameControl.Controle_Escolhido() returns true.
 */
using UnityEngine;

// Controla os tipos de botões usados no jogo se é dedo ou botão ativo para movimento

public class Controla_Botoes : MonoBehaviour
{

    public GameObject seta1;
    public GameObject seta2;

    private GameControl Game_c;

    /// <summary>
    /// GameControl is cached in Awake, so it is ready before any Start calls Atualiza_Tudo.
    /// </summary>
    void Awake()
    {
        Game_c = GetComponent<GameControl>();
    }

    public void Atualiza_Tudo()
    {
        Atualiza_Botoes_Movimento();
    }

    public void Atualiza_Botoes_Movimento() // se a opção for 0 ele exibe os botões caso contrario ocultar os botões do jogo
    {
        // Scenes without arrows leave these unset, and the method returns without doing anything.
        if ((seta1 == null) || (seta2 == null)){
            return;
        }

        bool exibir = !Game_c.Controle_Escolhido();

        seta1.SetActive(exibir);
        seta2.SetActive(exibir);
    }

}
