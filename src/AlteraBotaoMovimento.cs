/*
 * Each frame reads the movement control choice controle_mov from PlayerPrefs and swaps this image
 * between its on and off sprites. The finger instance lights up for the value 1 (also when the key
 * is missing, as GameControl reads it) and the front button instance lights up for 0, so a pair of
 * them shows which option is chosen. Any other value shows both as off.
 */
using UnityEngine;
using UnityEngine.UI;

// script que controla o tipo de botão activo ou imagem que aparece no tipo de movimento

public class AlteraBotaoMovimento : MonoBehaviour
{
    public int define_tipo_botao; // recebe 0 para dedo tipo 1 para botão frontal

    public int estado_controle_atual; // estado do controle salvo na parte par
    public Sprite ligado;
    public Sprite desligado;

    private Image exibidor;

    // Start is called before the first frame update
    void Start()
    {
        exibidor = gameObject.GetComponent<Image>();
        
    }

    // Update is called once per frame
    void Update()
    {
        estado_controle_atual = PlayerPrefs.GetInt("controle_mov", 1);

        // Any value other than 0 behaves as the button type.
        if (define_tipo_botao == 0){
            Altera_Dedo(estado_controle_atual);
        }else {
            Altera_Botao(estado_controle_atual);
        }
    }

    private void Altera_Dedo(int estado)
    {
        if (estado == 1){
            exibidor.sprite = ligado;
        }else {
            exibidor.sprite = desligado;
        }
    }

    private void Altera_Botao(int estado)
    {
        if (estado == 0){
            exibidor.sprite = ligado;
        }else {
            exibidor.sprite = desligado;
        }
    }

}
