/*
 * Scrolls a road backdrop by setting its Rigidbody2D velocity. When it passes y = -13.3 it jumps
 * to Ponto_N's position, so the segments loop. While the game is not running the velocity is set
 * to zero, and once play resumes Time_Atualizar sets the velocity again.
 */
using UnityEngine;

// script para movimentar a rua do backdrop em movimento para efeito ilusorio

public class MoveRoad : MonoBehaviour
{
    private Vector3 pos_inicial;
    public Vector2 velocidade;

    public GameObject Ponto_N;

    private GameControl Game_c;

    private float tempo_atualizar;

    // Start is called before the first frame update
    void Start()
    {
        Game_c = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameControl>();

        GetComponent<Rigidbody2D>().linearVelocity = velocidade;
    }

    // Update is called once per frame
    void Update()
    {
        if (Game_c.Estado_Game() == true){
            Time_Atualizar();
            Reposiciona();
        }else {
            GetComponent<Rigidbody2D>().linearVelocity = new Vector2(0,0);
        }

        
    }

    private void Time_Atualizar() // atualiza a rua caso ele esteja parado
    {
        // tempo_atualizar is never assigned here, so it stays 0 and the velocity is set again
        // every frame once play time is above 0.
        if (Time.time > tempo_atualizar){
            GetComponent<Rigidbody2D>().linearVelocity = velocidade;
        }
    }

    private void Reposiciona()
    {
        // The position is copied from Ponto_N, so the seam between segments depends on where
        // Ponto_N is placed in the scene.
        if (transform.position.y <= -13.3){
            transform.position = Ponto_N.transform.position;
        }
    }
}
