/*
 * Cycles still images on a side panel from a clock shared by every instance and based on unscaled
 * time. Every segundos a new page fades in over the previous one while both zoom slowly. atraso
 * shifts one side's schedule.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// As duas laterais pretas do HQ, com fotos do próprio vídeo para a escolha do
/// jogo ter esse preto de fundo do começo.
///
/// De nove em nove segundos sai a foto e entra a próxima, esmaecendo, com um
/// zoom lento para a cena não ficar parada. A troca sai do relógio e não do
/// próprio vídeo: um vídeo tem um instante final exato, e aí o loop pisca.
///
/// Os dois lados pegam o mesmo relógio.
/// </summary>
public class LateralHQ : MonoBehaviour
{
    public Image frente;   // a foto que está aparecendo esmaecendo
    public Image fundo;    // a anterior, já no lugar dela, inteira

    public Sprite[] paginas;

    public float segundos = 9f;

    [Tooltip("Desloca a troca, para os dois lados não mudarem juntos.")]
    public float atraso;

    private const float Transicao = 1.4f;

    /// <summary>
    /// The value -1 matches no page, so the first Update always assigns the sprites.
    /// </summary>
    private int atual = -1;

    // Um relógio só para o jogo todo: sem ele, ao voltar do vídeo a foto reiniciava.
    private static float inicio = -1f;

    private void Awake()
    {
        if (inicio < 0f)
        {
            // Unscaled time keeps the cycle running even when timeScale is zero. Being static, the
            // start time survives scene loads for the rest of the run.
            inicio = Time.unscaledTime;
        }
    }

    private void Update()
    {
        float decorrido = Time.unscaledTime - inicio + atraso;

        // Example: segundos 9 and decorrido 20.5 give page 2, 2.5 seconds in. With four pages the
        // front shows paginas[2] and the back paginas[1], and page 0 puts paginas[3] behind.
        int indice = (int)(decorrido / segundos);
        float tempo = decorrido - indice * segundos;

        if (indice != atual)
        {
            atual = indice;

            // O de trás muda antes do corte para não aparecer a foto errada no fundo.
            fundo.sprite = paginas[(indice + paginas.Length - 1) % paginas.Length];
            frente.sprite = paginas[indice % paginas.Length];

            Ajustar(fundo);
            Ajustar(frente);
        }

        // A de cima esmaece a cada aparição; a de baixo fica inteira.
        frente.color = new Color(1f, 1f, 1f, indice == 0 ? 1f : Mathf.Clamp01(tempo / Transicao));

        // The front grows from 1.02 to 1.07 over its page. The back starts at 1.07, the size that
        // image had just reached in front, and grows a little more only during the fade.
        frente.rectTransform.localScale = Vector3.one * (1.02f + 0.05f * tempo / segundos);
        fundo.rectTransform.localScale = Vector3.one * (1.07f + 0.05f * Mathf.Min(tempo, Transicao) / segundos);
    }

    private static void Ajustar(Image imagem)
    {
        // Each image needs an AspectRatioFitter. Its ratio follows the sprite's pixel rect, so
        // pages of different shapes keep their proportions.
        imagem.GetComponent<AspectRatioFitter>().aspectRatio = imagem.sprite.rect.width / imagem.sprite.rect.height;
    }
}
