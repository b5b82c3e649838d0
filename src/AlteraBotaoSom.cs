/*
 * Each frame shows the on or off icon for sound effects (ambient_sound) or background music
 * (background_music). The value 0 in PlayerPrefs means on.
 */
using UnityEngine;
using UnityEngine.UI;

// script usado no menu principal para mostrar a imagem correta das opções de som e musica de fundo

public class AlteraBotaoSom : MonoBehaviour
{
    public int define_tipo_botao; // recebe 0 para som e 1 para musica

    public int estado_controle_atual;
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

        if (define_tipo_botao == 0){
            Altera_Efeito();
        }else {
            Altera_Musica();
        }
    }

    private void Altera_Musica()
    {
        // A missing key reads as 0, so the icon shows on until the option is changed.
        if (PlayerPrefs.GetInt("background_music") == 0){
            exibidor.sprite = ligado;
        }else {
            exibidor.sprite = desligado;
        }
    }

    private void Altera_Efeito()
    {
        if (PlayerPrefs.GetInt("ambient_sound") == 0){
            exibidor.sprite = ligado;
        }else {
            exibidor.sprite = desligado;
        }
    }


}
