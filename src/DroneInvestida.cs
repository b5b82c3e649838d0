/*
 * Drives a drone's attack on top of its Inimigo component. While arriving it does not move itself,
 * so the velocity already stored in Inimigo carries it; it stops once it reaches its mark. It then
 * spends a short warning aiming at the nearest ship while it flashes, swells and shakes. After
 * that it locks the direction and hands Inimigo a straight dash velocity. One of the Preparar
 * methods must set the mark before Update runs. Inimigo's Morto flag ends the sequence and undoes
 * the warning look, and a paused GameControl freezes the timer.
 */
using UnityEngine;

// Drones médio e mini param, abrem a mira em vermelho e investem em linha reta.
public class DroneInvestida : MonoBehaviour
{
    private enum Etapa { Chegando, Aviso, Investida }

    /// <summary>
    /// The warning lasts 0.55 seconds of unpaused time. Tremida is the shake radius in world units,
    /// and Pulso is the extra scale at the peak of a pulse, so the drone swells up to 1.45 times
    /// its size.
    /// </summary>
    private const float TempoAviso = 0.55f;
    private const float Tremida = 0.08f;
    private const float Pulso = 0.45f;
    private const float TamanhoInvestida = 1.2f;
    /// <summary>
    /// Rotation is capped at 540 degrees per second, so a half turn of 180 degrees takes a third of
    /// a second.
    /// </summary>
    private const float GiroPorSegundo = 540f;

    private static readonly Color corAviso = new Color(1f, 0.5f, 0.45f);

    private GameControl jogo;
    private Inimigo inimigo;
    private SpriteRenderer imagem;
    private Color corOriginal;
    private Vector3 tamanho;

    private Etapa etapa = Etapa.Chegando;
    private Vector2 ponto;              // parada no eixo; depois, onde a investida começou
    private bool peloLado;
    private float velocidade;
    private float tempo;
    private float giro;                 // orientação em que a investida começou

    // Os dois drones compartilham este script: médio desce e investe no cruzeiro,
    // o mini chega de lado no meio da nave.
    public void Preparar(float altura, float velocidadeInvestida)
    {
        ponto = new Vector2(0f, altura);
        velocidade = velocidadeInvestida;
    }

    public void PrepararPeloLado(Vector2 parada, float velocidadeInvestida)
    {
        ponto = parada;
        peloLado = true;
        velocidade = velocidadeInvestida;
    }

    void Start()
    {
        jogo = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameControl>();
        inimigo = GetComponent<Inimigo>();
        imagem = GetComponent<SpriteRenderer>();
        corOriginal = imagem.color;
        tamanho = transform.localScale;
    }

    void Update()
    {
        // This runs before the pause check, so a drone killed while the game is paused still loses
        // its warning colour and scale and stops. Disabling the script ends all later Update
        // calls.
        if (inimigo.Morto)
        {
            // A explosão e a sucata ficam por conta do Inimigo.
            imagem.color = corOriginal;
            transform.localScale = tamanho;
            inimigo.MudarVelocidade(Vector2.zero);
            enabled = false;
            return;
        }

        if (!jogo.Estado_Game())
        {
            return;
        }

        // The timer only advances while the game runs, so pausing in the middle of the warning
        // stretches it rather than cutting it short.
        tempo += Time.deltaTime;

        switch (etapa)
        {
            case Etapa.Chegando:

                Chegar();
                break;

            case Etapa.Aviso:

                Avisar();
                break;

            case Etapa.Investida:

                // Keeps turning toward the locked angle, because the capped rotation may not have
                // reached it during the warning.
                Girar(giro);
                break;
        }
    }

    void Chegar()
    {
        Vector2 atual = transform.position;
        // From the side, the mark counts as reached once the drone is no farther from the centre
        // than the stop. For example, coming from x = 5 toward a stop at x = 2, it stops at |x| ≤
        // 2. From above, it stops once y falls to the stop height.
        bool chegou = peloLado
            ? Mathf.Abs(atual.x) <= Mathf.Abs(ponto.x)
            : atual.y <= ponto.y;

        if (!chegou)
        {
            return;
        }

        etapa = Etapa.Aviso;
        // Resetting the timer gives the warning its full 0.55 seconds, counted from the frame of
        // arrival.
        tempo = 0f;
        ponto = atual;                  // a linha do aviso sai de onde ele está
        inimigo.MudarVelocidade(Vector2.zero);
    }

    // A direção da investida é a da nave mais próxima, e a mira aponta para ela
    // o aviso todo.
    void Avisar()
    {
        // With no ship, the drone keeps waiting in place but the timer keeps counting, so once a
        // ship exists again the dash can start on that same frame.
        if (!Alvo(out Vector2 alvo))
        {
            return;
        }

        // This is recomputed every frame, so the aim follows a moving ship until the last warning
        // frame.
        Vector2 direcao = alvo - ponto;

        // Angles are measured from straight down. A ship directly below gives 0, and a ship at (3,
        // 0) seen from (0, 3) gives a direction of (3, -3) and +45 degrees.
        Girar(Vector2.SignedAngle(Vector2.down, direcao));

        // A mira pulsa e o drone treme para avisar...
        float pulsacao = Mathf.PingPong(tempo / 0.09f, 1f);
        // PingPong rises from 0 to 1 in 0.09 seconds and falls back, so one full pulse takes 0.18
        // seconds and the warning shows about three.
        imagem.color = Color.Lerp(corOriginal, corAviso, pulsacao);
        transform.localScale = tamanho * (1f + Pulso * pulsacao);
        // The jitter is added to the fixed stop point each frame instead of the current position,
        // so the shaking never drifts.
        transform.position = ponto + Random.insideUnitCircle * Tremida;

        if (tempo < TempoAviso)
        {
            return;
        }

        // ...e no fim do aviso vem tudo de uma vez: parada, pose de choque e investida.
        etapa = Etapa.Investida;
        transform.position = ponto;
        imagem.color = corOriginal;
        transform.localScale = tamanho * TamanhoInvestida;

        // O giro fica apontado para a direção da investida.
        giro = Vector2.SignedAngle(Vector2.down, direcao);

        // The dash speed does not depend on distance: the direction is normalized before scaling,
        // so the speed is exactly velocidade.
        inimigo.MudarVelocidade(direcao.normalized * velocidade);

        // The drone is removed eight seconds after the dash starts, even if nothing hits it.
        Destroy(gameObject, 8f);
    }

    // A mais próxima da parada, para a ameaça cair na nave que está mais perto.
    private bool Alvo(out Vector2 posicao)
    {
        posicao = Vector2.zero;
        float menor = float.MaxValue;

        // Null entries are skipped, and a tie keeps the first ship found because the comparison is
        // strict. An empty list leaves menor at MaxValue, so the method returns false.
        foreach (GameObject nave in jogo.Naves)
        {
            if (nave == null)
            {
                continue;
            }

            float distancia = Vector2.Distance(nave.transform.position, ponto);

            if (distancia < menor)
            {
                menor = distancia;
                posicao = nave.transform.position;
            }
        }

        return menor < float.MaxValue;
    }

    private void Girar(float angulo)
    {
        transform.rotation = Quaternion.RotateTowards(transform.rotation,
            Quaternion.Euler(0f, 0f, angulo), GiroPorSegundo * Time.deltaTime);
    }
}
