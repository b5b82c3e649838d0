/*
 * Each frame writes the time left until new challenges, taken from Diario2.RetornaTempo as HH:MM,
 * into this object's Text through Idioma.T.
 */
using UnityEngine;
using UnityEngine.UI;

public class HorarioDesafio : MonoBehaviour
{
    private Text texto;
    public Diario2 relogio;

    // Start is called before the first frame update
    void Start()
    {
        texto = gameObject.GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {

        texto.text = Idioma.T("FALTAM {0} PARA OS NOVOS DESAFIOS", relogio.RetornaTempo());
    }
}
