/*
 * While the game runs, moves a coin straight down each frame, or toward a magnet object once it
 * overlaps one tagged Ima_atrai. The coin is destroyed once it falls below y = -16.
 */
using UnityEngine;

public class Moedas : MonoBehaviour
{
    public int cor_moeda = -1; // -1  = nenhum, 0 = vermelha, 1 = azul, 2 = rosa, 3 = roxa, 4 = verde, 5 = amarela, 6 = Ora Ora, 7 = WRY
    public GameObject Destino; // armazena o objeto da moto para qual irá a moeda
    GameControl Game_c;
    bool ima_atv = false;

    void Start()
    {
        Game_c = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameControl>();
    }
    void Update()
    {
        // While Estado_Game is false, the coin neither moves nor gets destroyed.
        if (!Game_c.Estado_Game())
            return;

        // If the magnet object is destroyed, the coin goes back to falling instead of moving
        // toward a destroyed target.
        if(ima_atv && (Destino == null))
        {
            ima_atv = false;
        }
        

        if (ima_atv)
        {
            transform.position = Vector3.MoveTowards(transform.position,Destino.transform.position,Ritmo.Passo(0.1f));
            
        }
        else
        {
            transform.position += Vector3.down*Ritmo.Passo(0.1f); 
        }
        // destroi a moeda apos sair da parte da tela
        if (transform.position.y < -16)
        {
            Destroy(gameObject);
        }

    }

    void OnTriggerStay2D(Collider2D col)
    {

        // Runs on every physics step during an overlap, so Destino follows whichever magnet
        // overlapped last.
        if (col.CompareTag("Ima_atrai"))
        {  
                // armazena o objeto que esta colidindo com a moeda, e liga o modo ima
                Destino = col.gameObject;
            ima_atv = true;
           
        }

            
        
    }
}
