/*
 * Moves the whole biker group sideways during play, from the horizontal axis or, in touch mode, by
 * following the finger, and keeps x within ±limiteTela. Each frame it also eases the game camera
 * toward -1, 0 or 1, depending on where the group is.
 */
using UnityEngine;

// Move o grupo das motoqueiras, com ou sem limite nas bordas

public class Guia : MonoBehaviour
{
    const float PassoMovimento = 0.09f;          // Ver Ritmo

    public GameObject CameraJogo;
    public float limiteTela = 3f;               // Depende do tamanho das motoqueiras e das bordas

    GameControl Game_c;
    Camera cameraPrincipal;

    void Start()
    {
        Game_c = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameControl>();
        cameraPrincipal = Camera.main;
        Centraliza_Referencia();
    }

    void Update()
    {
        // Nothing moves before the start, in pause or after the end.
        if (!Game_c.Estado_Game())
        {
            return;
        }

        // Axis input wins; touch following runs only when the axis is idle and the touch mode is
        // chosen.
        float direcao = Controles.Horizontal();
        if (direcao != 0)
        {
            Mover(direcao);
        }
        else if (Game_c.Controle_Escolhido())
        {
            SegueDedo();
        }

        Camera_Motion();
    }

    public void Centraliza_Referencia()
    {
        transform.position = Vector3.zero;
    }

    public void Mover(float direcao)
    {
        Vector3 posicao = transform.position;
        // Clamping keeps x in [-limiteTela, limiteTela], so at 3 with direction 1 the group stays
        // at 3.
        posicao.x = Mathf.Clamp(posicao.x + direcao * Ritmo.Passo(PassoMovimento), -limiteTela, limiteTela);
        transform.position = posicao;
    }

    // O grupo segue o dedo do controle de toque, enquanto ele esta apoiado na tela
    void SegueDedo()
    {
        // Acts only while the primary button or touch is held.
        if (!Input.GetMouseButton(0))
        {
            return;
        }

        float dedo = cameraPrincipal.ScreenToWorldPoint(Input.mousePosition).x;

        // A 0.4 unit dead zone stops the group from jittering once it sits under the finger.
        if (dedo < transform.position.x - 0.4f)
        {
            Mover(-1f);
        }
        else if (dedo > transform.position.x + 0.4f)
        {
            Mover(1f);
        }
    }

    // A câmera acompanha o grupo para os dois lados da tela

    void Camera_Motion()
    {
        float destino;

        float atual = transform.position.x;
        // The bands give hysteresis: past ±2 the camera aims for ±1, inside ±1 it returns to 0,
        // and between 1 and 2 it holds still, so at x 1.5 the camera keeps its place.
        if (atual < -2f)
        {
            destino = -1f;
        }
        else if (atual > 2f)
        {
            destino = 1f;
        }
        else if (atual > -1f && atual < 1f)
        {
            destino = 0f;
        }
        else
        {
            // Na faixa intermediária a câmera mantém a posição
            return;
        }

        Vector3 camera = CameraJogo.transform.position;
        camera.x = Mathf.MoveTowards(camera.x, destino, Ritmo.Passo(0.01f));
        CameraJogo.transform.position = camera;
    }
}
