/*
 * Shows one shop upgrade's progress bar and its price label, taking the current level from the
 * Upgrade component on the object tagged GameController. Start and every Update read the level
 * with Informa_Cor(color) and redraw. Click asks Upgrade_cor to buy one level and redraws only
 * when that call returns true. Levels 0 to 9 show a price from a table, and above 9 the label
 * reads FULL.
 */
using UnityEngine;
using UnityEngine.UI;

// script usado nos botões da loja moto para exibir as barras de status

public class Barra_update : MonoBehaviour
{

    private Financeiro Banco = null;

    public int color; // recebe o parametro da cor desejada para aumentar o status da loja

    public GameObject barra1;
    public GameObject Texto;

    private int barra;

    /// <summary>
    /// Price of the next level for colors 1 to 6, indexed by the current level: level 0 shows 5,
    /// level 9 shows 7777.
    /// </summary>
    int[] custo = { 5, 20, 50, 200, 500, 900, 1500, 2500, 5000, 7777 };
    /// <summary>
    /// Price table for colors above 6. It also has ten entries, so every index from 0 to 9 is
    /// valid.
    /// </summary>
    int[] custo_up = { 1, 5, 10, 20, 35, 60, 100, 150, 300, 700 };

    private Upgrade Game_mod;


    // Start is called before the first frame update
    void Start()
    {
        Game_mod = GameObject.FindGameObjectWithTag("GameController").GetComponent<Upgrade>();

        barra = Game_mod.Informa_Cor(color);

        Atualizar_Barra();

    }

    // Update is called once per frame
    void Update()
    {
        Atualizar_Barra();

        barra = Game_mod.Informa_Cor(color);
    }

    private void Custo_Barra()
    {
        // tratando os dados de 1 a 6 para exibir o valor a pagar ou limitado caso esteja a 100%
        if (color <= 6){

            // A level above 9 means all ten steps are bought, and indexing either table at 10
            // would go past its end.
            if (barra > 9){
            Texto.GetComponent<Text>().text = "FULL";   
            }else {
                Texto.GetComponent<Text>().text = custo[barra].ToString();
            }
        }else {

            // tratando os dados da posição 7 da lista pois os valores são diferentes
            if (barra > 9){
                Texto.GetComponent<Text>().text = "FULL";
            }else {
                Texto.GetComponent<Text>().text = custo_up[barra].ToString();
            }

        }

    }

    public void Click()
    {
        // The guard stops clicks once the level is past 9, so no purchase is tried when the bar is
        // full.
        if (barra <= 9){
            if (Game_mod.Upgrade_cor(color)){
                barra = Game_mod.Informa_Cor(color);
                Atualizar_Barra();
            }
        }
    }

    private void Atualizar_Barra()
    {
        Atualizar_UP();
        Custo_Barra();
    }

    private void Atualizar_UP()
    {
        // Ten levels fill the bar: level 4 gives a fill of 0.4 and level 10 gives 1.0.
        barra1.GetComponent<Image>().fillAmount = barra / 10.0f;
    }

}
