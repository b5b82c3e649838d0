/*
 * Mirrors the Diario bonus state onto the bonus button while the game is not running. When the key
 * is ready it enables the button and shows the ready text. Otherwise it disables the button and
 * shows the minutes left from Diario.RetornaTempo.
 */
using UnityEngine;
using UnityEngine.UI;

// script que controla as transições da bonificação diaria

public class Diario_interno : MonoBehaviour
{

    public GameObject BotaoBonus;
    public Text textoInformativo;

    private Diario Game_d;
    private GameControl Game_c;


    // Start is called before the first frame update
    void Start()
    {
        Game_c = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameControl>();
        Game_d = GameObject.FindGameObjectWithTag("GameController").GetComponent<Diario>();

    }

    // Update is called once per frame
    void Update()
    {

        // Nothing is refreshed during play, so the text and button keep their last state until the
        // game stops.
        if (Game_c.Estado_Game() == false){

            if (Game_d.RetornaEstado()){
                Liberado();
            }else {
                NaoLiberado();
            }

        }

    }

    private void Liberado()
    {
        textoInformativo.text = Idioma.T("Você já pode pegar sua chave");
        // Turning off the Button component blocks clicks while the image stays visible.
        BotaoBonus.GetComponent<Button>().enabled = true;
    }

    private void NaoLiberado()
    {
        textoInformativo.text = Idioma.T("Faltam {0} min para seu premio", Game_d.RetornaTempo());
        BotaoBonus.GetComponent<Button>().enabled = false;
    }

}
