/*
 * Keeps a saved upgrade level for each ball colour and power-up in PlayerPrefs, with one integer
 * key per item that has the same name as its field. Start gets the bank component from the
 * GameController-tagged object and then loads or seeds every key, so purchases only work after
 * Start has run. Informa_Cor reads a level fresh from the save by item code. Upgrade_cor sends a
 * code through Valida_Compra to a per-item method, which asks the bank to charge for the current
 * level and raises and saves the level only if the charge succeeds. Item codes 0 to 9 mean the
 * same items in both public methods.
 */
using UnityEngine;

public class Upgrade : MonoBehaviour
{
    /// <summary>
    /// The bank component that handles every purchase; it stays null until Start runs, so a
    /// purchase made before then would throw.
    /// </summary>
    private Financeiro Banco;

    //Carregados do save
    private int up_azul;
    private int up_vermelho;
    private int up_verde;
    private int up_laranja;
    private int up_roxo;
    private int up_amarelo;
    private int up_prata;
    private int up_rosa;
    private int up_bomba;
    private int up_escudo;
    private int up_gelo;
    private int up_arco;
    private int up_ima;
    private GameObject Bup_azul;
    private GameObject Bup_vermelho;
    private GameObject Bup_verde;
    private GameObject Bup_laranja;
    private GameObject Bup_roxo;
    private GameObject Bup_amarelo;
    private GameObject Bup_bomba;
    private GameObject Bup_escudo;
    private GameObject Bup_gelo;
    private GameObject Bup_arco;
    private GameObject Bup_ima;

    //Ler do arquivo em primeira instancia
    void Inicializar_Dados()
    {
        //Configura os dados se ja existem no save
        if (!PlayerPrefs.HasKey("up_roxo"))
        {
            PlayerPrefs.SetInt("up_roxo", 0);
        }
        else
        {
            up_roxo = PlayerPrefs.GetInt("up_roxo");
        }
        if (!PlayerPrefs.HasKey("up_rosa"))
        {
            PlayerPrefs.SetInt("up_rosa", 0);
        }
        else
        {
            up_rosa = PlayerPrefs.GetInt("up_rosa");
        }
        if (!PlayerPrefs.HasKey("up_amarelo"))
        {
            PlayerPrefs.SetInt("up_amarelo", 0);
        }
        else
        {
            up_amarelo = PlayerPrefs.GetInt("up_amarelo");
        }
        if (!PlayerPrefs.HasKey("up_vermelho"))
        {
            PlayerPrefs.SetInt("up_vermelho", 0);
        }
        else
        {
            up_vermelho = PlayerPrefs.GetInt("up_vermelho");
        }
        if (!PlayerPrefs.HasKey("up_azul"))
        {
            PlayerPrefs.SetInt("up_azul", 0);
        }
        else
        {
            up_azul = PlayerPrefs.GetInt("up_azul");
        }
        if (!PlayerPrefs.HasKey("up_verde"))
        {
            PlayerPrefs.SetInt("up_verde", 0);
        }
        else
        {
            up_verde = PlayerPrefs.GetInt("up_verde");
        }
        if (!PlayerPrefs.HasKey("up_prata"))
        {
            PlayerPrefs.SetInt("up_prata", 0);
        }
        else
        {
            up_prata = PlayerPrefs.GetInt("up_prata");
        }
        if (!PlayerPrefs.HasKey("up_bomba"))
        {
            PlayerPrefs.SetInt("up_bomba", 0);
        }
        else
        {
            up_bomba = PlayerPrefs.GetInt("up_bomba");
        }
        if (!PlayerPrefs.HasKey("up_escudo"))
        {
            PlayerPrefs.SetInt("up_escudo", 0);
        }
        else
        {
            up_escudo = PlayerPrefs.GetInt("up_escudo");
        }
        if (!PlayerPrefs.HasKey("up_gelo"))
        {
            PlayerPrefs.SetInt("up_gelo", 0);
        }
        else
        {
            up_gelo = PlayerPrefs.GetInt("up_gelo");
        }
        if (!PlayerPrefs.HasKey("up_arco"))
        {
            PlayerPrefs.SetInt("up_arco", 0);
        }
        else
        {
            up_arco = PlayerPrefs.GetInt("up_arco");
        }
        if (!PlayerPrefs.HasKey("up_ima"))
        {
            PlayerPrefs.SetInt("up_ima", 0);
        }
        else
        {
            up_ima = PlayerPrefs.GetInt("up_ima");
        }
        Atualizar_Dados();
    }

    // Use this for initialization
    void Start()
    {
        // Banco must be set before Inicializar_Dados and before any purchase, because every
        // purchase method calls Banco.Pagar directly; if no object carries the tag, the
        // GetComponent call throws.
        Banco = GameObject.FindGameObjectWithTag("GameController").GetComponent<Financeiro>();
        Inicializar_Dados();
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Returns the saved level for an item code, rereading PlayerPrefs each time and refreshing the
    /// cached field so later purchases are priced from that value; codes outside 0 to 9 return 0.
    /// For example, if up_amarelo holds 4 in the save, Informa_Cor(2) returns 4 and sets the field
    /// to 4.
    /// </summary>
    public int Informa_Cor(int cor)
    {
        switch (cor)
        {
            case 0:
                up_roxo = PlayerPrefs.GetInt("up_roxo");
                return up_roxo;
            case 1:
                up_rosa = PlayerPrefs.GetInt("up_rosa");
                return up_rosa;
            case 2:
                up_amarelo = PlayerPrefs.GetInt("up_amarelo");
                return up_amarelo;
            case 3:
                up_vermelho = PlayerPrefs.GetInt("up_vermelho");
                return up_vermelho;
            case 4:
                up_azul = PlayerPrefs.GetInt("up_azul");
                return up_azul;
            case 5:
                up_verde = PlayerPrefs.GetInt("up_verde");
                return up_verde;
            case 6:
                up_prata = PlayerPrefs.GetInt("up_prata");
                return up_prata;
            case 7:
                up_escudo = PlayerPrefs.GetInt("up_escudo");
                return up_escudo;
            case 8:
                up_ima = PlayerPrefs.GetInt("up_ima");
                return up_ima;
            case 9:
                up_arco = PlayerPrefs.GetInt("up_arco");
                return up_arco;
            default:
                return 0;
        }
    }

    /// <summary>
    /// Returns true only when the bank accepted payment and the level was raised; an unknown code
    /// or a refused payment leaves both the level and the save unchanged.
    /// </summary>
    public bool Upgrade_cor(int cor)
    {
        Atualizar_Dados();
        return Valida_Compra(cor);
    }

    /// <summary>
    /// Maps an item code to its purchase method; a code outside 0 to 9 returns false without ever
    /// calling the bank.
    /// </summary>
    bool Valida_Compra(int cor)
    {
        //0 Roxo 
        //1 Rosa 
        //2 Amarelo
        //3 Vermelho
        //4 Azul
        //5 Verde
        //6 Prata
        //7 Escudos
        //8 Ima
        //9 Arco
        switch (cor)
        {
            case 0:
                return Roxo();
            case 1:
                return Rosa();
            case 2:
                return Amarelo();
            case 3:
                return Vermelho();
            case 4:
                return Azul();
            case 5:
                return Verde();
            case 6:
                return Prata();
            case 7:
                return Escudo();
            case 8:
                return Ima();
            case 9:
                return Arco();
            default:
                return false;
        }
    }

    /// <summary>
    /// Pagar receives the item code and the level before the increment, so the charge depends on
    /// the level being bought from; the increment and save happen only after success. With up_roxo
    /// at 2, a true result from Pagar(0, 2) sets up_roxo to 3 and writes 3 to the save, while a
    /// false result changes nothing.
    /// </summary>
    bool Roxo()
    {
        if (Banco.Pagar(0, up_roxo))
        {
            up_roxo++;
            PlayerPrefs.SetInt("up_roxo", up_roxo);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Follows the same pay-then-increment pattern as Roxo, using item code 1.
    /// </summary>
    bool Rosa()
    {
        if (Banco.Pagar(1, up_rosa))
        {
            up_rosa++;
            PlayerPrefs.SetInt("up_rosa", up_rosa);
            return true;
        }
        return false;
    }

    bool Amarelo()
    {
        if (Banco.Pagar(2, up_amarelo))
        {
            up_amarelo++;
            PlayerPrefs.SetInt("up_amarelo", up_amarelo);
            return true;
        }
        return false;
    }

    bool Vermelho()
    {
        if (Banco.Pagar(3, up_vermelho))
        {
            up_vermelho++;
            PlayerPrefs.SetInt("up_vermelho", up_vermelho);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Follows the same pattern with item code 4; the saved key is up_azul.
    /// </summary>
    bool Azul()
    {
        if (Banco.Pagar(4, up_azul))
        {
            up_azul++;
            PlayerPrefs.SetInt("up_azul", up_azul);
            return true;
        }
        return false;
    }

    bool Verde()
    {
        if (Banco.Pagar(5, up_verde))
        {
            up_verde++;
            PlayerPrefs.SetInt("up_verde", up_verde);
            return true;
        }
        return false;
    }

    bool Prata()
    {
        if (Banco.Pagar(6, up_prata))
        {
            up_prata++;
            PlayerPrefs.SetInt("up_prata", up_prata);
            return true;
        }
        return false;
    }

    bool Bomba()
    {
        if (Banco.Pagar(6, up_bomba))
        {
            up_bomba++;
            PlayerPrefs.SetInt("up_bomba", up_bomba);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Escudo is item code 7 in Valida_Compra and Informa_Cor, and it passes 7 to Pagar.
    /// </summary>
    bool Escudo()
    {
        if (Banco.Pagar(7, up_escudo))
        {
            up_escudo++;
            PlayerPrefs.SetInt("up_escudo", up_escudo);
            return true;
        }
        return false;
    }

    bool Gelo()
    {
        if (Banco.Pagar(12, up_gelo))
        {
            up_gelo++;
            PlayerPrefs.SetInt("up_gelo", up_gelo);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Arco is item code 9 in both switches and passes 9 to Pagar, while Ima below is code 8.
    /// </summary>
    bool Arco()
    {
        if (Banco.Pagar(9, up_arco))
        {
            up_arco++;
            PlayerPrefs.SetInt("up_arco", up_arco);
            return true;
        }
        return false;
    }

    bool Ima()
    {
        if (Banco.Pagar(8, up_ima))
        {
            up_ima++;
            PlayerPrefs.SetInt("up_ima", up_ima);
            return true;
        }
        return false;
    }
    
    void Atualizar_Dados()
    {

    }
}
