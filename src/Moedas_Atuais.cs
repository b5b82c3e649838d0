/*
 * Each frame reads the m_estrela balance from PlayerPrefs and shows it on this object's Text
 * through Idioma.T. A missing key reads as 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class Moedas_Atuais : MonoBehaviour
{

    Text textoM;

    void Start()
    {
        textoM = gameObject.GetComponent<Text>();
        
    }

    // Update is called once per frame
    void Update()
    {
        // displays the total of saved coins
        textoM.text = Idioma.T("Saldo de {0}", PlayerPrefs.GetInt("m_estrela"));
        
    }
}
