/*
 * Writes pending PlayerPrefs to disk, including the achievement counts, then closes the
 * application.
 */
using UnityEngine;

public class BotaoSair : MonoBehaviour
{
    // Start is called before the first frame update
    void Awake()
    {
        
    }

    public void Sair()
    {
        //salva todas as configurações
        PlayerPrefs.Save();

        //fecha o app
        Application.Quit();
    }
}
