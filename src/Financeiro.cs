/*
 * Holds the player's coin balances: seven colour balances plus moeda_estrela, each mirrored in
 * PlayerPrefs under its own key. Start loads every saved balance, or creates its key at 0, and
 * every change rewrites that key at once. AdicionaChave and the Adiciona methods raise balances,
 * and the Informa methods return them as text. Pagar looks up a price by level in custo or
 * custo_up and deducts it only when the balance covers it.
 */
using UnityEngine;

public class Financeiro : MonoBehaviour
{
    //---Dinheiro dos usuários--//
    int moeda_blackbeard;
    int moeda_flower;
    int moeda_joy;
    int moeda_akemi;
    int moeda_luke;
    int moeda_caua;
    int moeda_luana;
    int moeda_estrela;

    /// <summary>
    /// Prices for levels 0–9 of the colour balances; for example, Pagar at level 3 costs 200.
    /// </summary>
    int[] custo = new int[] { 5, 20, 50, 200, 500, 900, 1500, 2500, 5000, 7777 };
    /// <summary>
    /// Prices for levels 0–9 paid from moeda_estrela, used by Pagar for cor 7 to 11.
    /// </summary>
    int[] custo_up = new int[] { 1, 5, 10, 20, 35, 60, 100, 150, 300, 700 };


    void Start()
    {
        // Fields start at 0 and hold the saved balances only after this runs.
        Inicializar_Dados();
    }

    void Update()
    {

    }

    void Inicializar_Dados() //Função para checar se PlayerPrefs ja foi criado e inicializar.
    {
        // A missing key is created with 0 and the field keeps its default of 0, so either branch
        // leaves the field and PlayerPrefs equal.
        if (PlayerPrefs.HasKey("m_blackbeard") == false)
            PlayerPrefs.SetInt("m_blackbeard", 0);
        else
            moeda_blackbeard = PlayerPrefs.GetInt("m_blackbeard");

        if (PlayerPrefs.HasKey("m_flower") == false)
            PlayerPrefs.SetInt("m_flower", 0);
        else
            moeda_flower = PlayerPrefs.GetInt("m_flower");

        if (PlayerPrefs.HasKey("m_joy") == false)
            PlayerPrefs.SetInt("m_joy", 0);
        else
            moeda_joy = PlayerPrefs.GetInt("m_joy");

        if (PlayerPrefs.HasKey("m_akemi") == false)
            PlayerPrefs.SetInt("m_akemi", 0);
        else
            moeda_akemi = PlayerPrefs.GetInt("m_akemi");

        if (PlayerPrefs.HasKey("m_luke") == false)
            PlayerPrefs.SetInt("m_luke", 0);
        else
            moeda_luke = PlayerPrefs.GetInt("m_luke");

        if (PlayerPrefs.HasKey("m_caua") == false)
            PlayerPrefs.SetInt("m_caua", 0);
        else
            moeda_caua = PlayerPrefs.GetInt("m_caua");

        if (PlayerPrefs.HasKey("m_luana") == false)
            PlayerPrefs.SetInt("m_luana", 0);
        else
            moeda_luana = PlayerPrefs.GetInt("m_luana");

        if (PlayerPrefs.HasKey("m_estrela") == false)
            PlayerPrefs.SetInt("m_estrela", 0);
        else
            moeda_estrela = PlayerPrefs.GetInt("m_estrela");
    }

    public void AdicionaChave(int cor, int quantidade)
    {
        // Colours 0 to 6 map to the seven colour balances. Any other value, including 7, adds
        // nothing, so moeda_estrela changes only through AdicionaEstrela, RemoveraEstrela and
        // Pagar.
        switch (cor)
        {
            case 0:
                AdicionaBlackBeard(quantidade);
                break;
            case 1:
                AdicionaFlower(quantidade);
                break;
            case 2:
                AdicionaJoy(quantidade);
                break;
            case 3:
                AdicionaAkemi(quantidade);
                break;
            case 4:
                AdicionaLuke(quantidade);
                break;
            case 5:
                AdicionaCaua(quantidade);
                break;
            case 6:
                AdicionaLuana(quantidade);
                break;
        }
    }

    public void AdicionaChaveDeCadaCor(int quantidade)
    {
        // Loops 0 to 6 inclusive, adding the same amount to each colour balance but not to
        // moeda_estrela.
        for (int i = 0; i <= 6; i++)
            AdicionaChave(i, quantidade);
    }

    public void AdicionaBlackBeard(int mais_moeda)
    {
        // Adds the amount as given, so a negative amount lowers the balance. The new value is
        // written to PlayerPrefs at once, like every Adiciona method.
        moeda_blackbeard += mais_moeda;
        PlayerPrefs.SetInt("m_blackbeard", moeda_blackbeard);
    }
    public void AdicionaFlower(int mais_moeda)
    {
        moeda_flower += mais_moeda;
        PlayerPrefs.SetInt("m_flower", moeda_flower);
    }
    public void AdicionaJoy(int mais_moeda)
    {
        moeda_joy += mais_moeda;
        PlayerPrefs.SetInt("m_joy", moeda_joy);
    }
    public void AdicionaAkemi(int mais_moeda)
    {
        moeda_akemi += mais_moeda;
        PlayerPrefs.SetInt("m_akemi", moeda_akemi);
    }
    public void AdicionaLuke(int mais_moeda)
    {
        moeda_luke += mais_moeda;
        PlayerPrefs.SetInt("m_luke", moeda_luke);
    }
    public void AdicionaCaua(int mais_moeda)
    {
        moeda_caua += mais_moeda;
        PlayerPrefs.SetInt("m_caua", moeda_caua);
    }
    public void AdicionaLuana(int mais_moeda)
    {
        moeda_luana += mais_moeda;
        PlayerPrefs.SetInt("m_luana", moeda_luana);
    }
    public void AdicionaEstrela(int mais_moeda)
    {
        moeda_estrela += mais_moeda;
        PlayerPrefs.SetInt("m_estrela", moeda_estrela);
    }

    public string Informa_BlackBeard()
    {
        // Returns the balance as text for display; TotalEstrela is the only getter that returns a
        // number.
        return ((moeda_blackbeard).ToString());
    }

    public string Informa_Flower()
    {
        return ((moeda_flower).ToString());
    }

    public string Informa_Joy()
    {
        return ((moeda_joy).ToString());
    }

    public string Informa_Akemi()
    {
        return ((moeda_akemi).ToString());
    }

    public string Informa_Luke()
    {
        return ((moeda_luke).ToString());
    }

    public string Informa_Caua()
    {
        return ((moeda_caua).ToString());
    }

    public string Informa_Luana()
    {
        return ((moeda_luana).ToString());
    }

    public string Informa_Estrela()
    {
        return ((moeda_estrela).ToString());
    }

    public void RemoveraEstrela(int menos_moeda)
    {
        // Unlike Pagar, subtracts without first comparing the amount with the balance.
        moeda_estrela -= menos_moeda;
        PlayerPrefs.SetInt("m_estrela", moeda_estrela);
    }

    public int TotalEstrela()
    {
        return moeda_estrela;
    }

    public bool Pagar(int cor, int nivel)
    {
        // Levels above 9 are refused with a log, since both price tables have ten entries.
        if (nivel > 9)
        {
            Debug.Log("Não pode fazer isso, verifique");
            return false;
        }

        switch (cor)
        {
            case 0:
                // Buys only when the balance after paying would be 0 or more. For example, 60
                // coins at level 2 (cost 50) leaves 10 and returns true, while 40 returns false
                // with nothing changed.
                if ((moeda_blackbeard - custo[nivel]) >= 0)
                {
                    moeda_blackbeard -= custo[nivel];
                    PlayerPrefs.SetInt("m_blackbeard", moeda_blackbeard);
                    return true;
                }
                else
                {
                    return false;
                }

            case 1:
                if ((moeda_flower - custo[nivel]) >= 0)
                {
                    moeda_flower -= custo[nivel];
                    PlayerPrefs.SetInt("m_flower", moeda_flower);
                    return true;
                }
                else
                {
                    return false;
                }

            case 2:
                if ((moeda_joy - custo[nivel]) >= 0)
                {
                    moeda_joy -= custo[nivel];
                    PlayerPrefs.SetInt("m_joy", moeda_joy);
                    return true;
                }
                else
                {
                    return false;
                }

            case 3:
                if ((moeda_akemi - custo[nivel]) >= 0)
                {
                    moeda_akemi -= custo[nivel];
                    PlayerPrefs.SetInt("m_akemi", moeda_akemi);
                    return true;
                }
                else
                {
                    return false;
                }

            case 4:
                if ((moeda_luke - custo[nivel]) >= 0)
                {
                    moeda_luke -= custo[nivel];
                    PlayerPrefs.SetInt("m_luke", moeda_luke);
                    return true;
                }
                else
                {
                    return false;
                }

            case 5:
                if ((moeda_caua - custo[nivel]) >= 0)
                {
                    moeda_caua -= custo[nivel];
                    PlayerPrefs.SetInt("m_caua", moeda_caua);
                    return true;
                }
                else
                {
                    return false;
                }

            case 6:
                if ((moeda_luana - custo[nivel]) >= 0)
                {
                    moeda_luana -= custo[nivel];
                    PlayerPrefs.SetInt("m_luana", moeda_luana);
                    return true;
                }
                else
                {
                    return false;
                }
            case 7:
                // Cor 7 to 11 all pay from moeda_estrela at the custo_up price, so level 4 costs
                // 35 whichever of the five it is.
                if ((moeda_estrela - custo_up[nivel]) >= 0)
                {
                    moeda_estrela -= custo_up[nivel];
                    PlayerPrefs.SetInt("m_estrela", moeda_estrela);
                    return true;
                }
                else
                {
                    return false;
                }

            case 8:
                if ((moeda_estrela - custo_up[nivel]) >= 0)
                {
                    moeda_estrela -= custo_up[nivel];
                    PlayerPrefs.SetInt("m_estrela", moeda_estrela);
                    return true;
                }
                else
                {
                    return false;
                }

            case 9:
                if ((moeda_estrela - custo_up[nivel]) >= 0)
                {
                    moeda_estrela -= custo_up[nivel];
                    PlayerPrefs.SetInt("m_estrela", moeda_estrela);
                    return true;
                }
                else
                {
                    return false;
                }

            case 10:
                if ((moeda_estrela - custo_up[nivel]) >= 0)
                {
                    moeda_estrela -= custo_up[nivel];
                    PlayerPrefs.SetInt("m_estrela", moeda_estrela);
                    return true;
                }
                else
                {
                    return false;
                }

            case 11:
                if ((moeda_estrela - custo_up[nivel]) >= 0)
                {
                    moeda_estrela -= custo_up[nivel];
                    PlayerPrefs.SetInt("m_estrela", moeda_estrela);
                    return true;
                }
                else
                {
                    return false;
                }

            // Any cor outside 0 to 11 buys nothing.
            default:
                return false;
        }
    }
}
