/*
 * Fills one ranking row's position, nickname and score texts from an entry and tints the row's
 * background.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Uma posição do ranking. A linha que pertence ao jogador aparece em amarelo.
/// </summary>
public class LinhaRanking : MonoBehaviour
{
	public Image fundo;
	public Text posicao;
	public Text apelido;
	public Text pontos;

	/// <summary>
	/// Background for the row flagged eu; all other rows stay white.
	/// </summary>
	static readonly Color corMinha = new Color( 1f , 0.85f , 0.1f , 1f );

	public void Mostrar( EntradaRanking entrada )
	{
		posicao.text = Idioma.T( "{0}º" , entrada.posicao );
		apelido.text = entrada.apelido;
		// N0 adds group separators and no decimals, following the current culture: 12345 shows as
		// 12,345 in English.
		pontos.text = entrada.pontos.ToString( "N0" );
		fundo.color = entrada.eu ? corMinha : Color.white;
	}
}
