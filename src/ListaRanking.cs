/*
 * Shows a ranking response in rows already placed in the scene, at most Limite of them, plus a
 * status line. Carregar hides the rows and asks RankingServico for the top list. The answer is
 * shown only if no newer request or direct Mostrar call came in meanwhile, which the pedido
 * counter tracks.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// As linhas de um ranking, já existentes na cena; a lista só as mostra ou esconde e preenche
/// o texto.
/// </summary>
public class ListaRanking : MonoBehaviour
{
	public LinhaRanking[] linhas;
	public Text situacao;

	/// <summary>Quantas linhas aparecem, no máximo.</summary>
	public int Limite { get; set; } = int.MaxValue;

	/// <summary>
	/// Número do último pedido. Uma resposta que chega depois de outro pedido ou de outra lista
	/// já mostrada é descartada.
	/// </summary>
	int pedido;

	/// <summary>
	/// Pedido aberto: esconde as linhas e mostra o aviso de carregamento.
	/// </summary>
	public void Carregando()
	{
		foreach ( LinhaRanking linha in linhas ) linha.gameObject.SetActive( false );

		situacao.text = Idioma.T( "CARREGANDO RANKING..." );
	}

	/// <summary>Top 5 da fase, na semana ou geral.</summary>
	public void Carregar( FaseId fase , bool semana )
	{
		Carregando();

		// Offline, Buscar answers before it returns, so Mostrar runs inside this call.
		int estePedido = ++pedido;

		RankingServico.Instancia.Buscar( fase , semana , r =>
		{
			// A lista pode já ter sido destruída quando a resposta volta.
			if ( this != null && estePedido == pedido ) Mostrar( r );
		} );
	}

	public void Mostrar( RespostaRanking resposta )
	{
		// Bumping the counter here also voids any Carregar still waiting, so a result shown
		// directly is not overwritten by a late answer.
		pedido++;

		for ( int i = 0 ; i < linhas.Length ; i++ )
		{
			// Rows past the entries or past Limite are hidden. For example, with 5 rows, 5 entries
			// and Limite 3, three rows show.
			bool mostrar = i < resposta.top.Count && i < Limite;
			linhas[i].gameObject.SetActive( mostrar );
			if ( mostrar ) linhas[i].Mostrar( resposta.top[i] );
		}

		if ( resposta.local )
		{
			// Sem servidor: mostra o recorde do aparelho.
			situacao.text = Idioma.T( resposta.top.Count > 0 ? "RECORDE NESTE APARELHO" : "NENHUM RECORDE AINDA" );
		}
		else if ( resposta.posicao > 0 )
		{
			situacao.text = Idioma.T( "SUA POSIÇÃO: {0}º DE {1}" , resposta.posicao , resposta.total );
		}
		else
		{
			situacao.text = Idioma.T( resposta.top.Count > 0 ? "VOCÊ AINDA NÃO PONTUOU" : "SEJA O PRIMEIRO!" );
		}
	}
}
