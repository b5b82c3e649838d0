/*
 * Menu panel that keeps the current stage and period and reloads the list on every change.
 * Opening, stepping between stages and switching period all end in Atualizar. Atualizar sets the
 * title texts and starts a new ListaRanking load.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Ranking aberto pelo menu, com navegação entre fases e entre ranking geral e da semana.
/// </summary>
public class PainelRanking : MonoBehaviour
{
	public Text titulo;
	public Text textoPeriodo;
	public ListaRanking lista;

	FaseId fase;
	bool semana;

	void OnEnable()
	{
		Atualizar();
	}

	/// <summary>Abre na fase informada.</summary>
	public void Abrir( FaseId qual )
	{
		fase = qual;
		// If the panel was inactive, this fires OnEnable, which loads once before the next line
		// loads again. The list's request counter keeps only the second load.
		gameObject.SetActive( true );
		Atualizar();
	}

	public void ProximaFase()
	{
		// Wraps around, assuming stage ids run from 0 to Length - 1: with 3 stages, 2 goes to 0.
		fase = (FaseId)( ( (int)fase + 1 ) % Fases.Todas.Length );
		Atualizar();
	}

	public void FaseAnterior()
	{
		// Adding Length keeps the dividend non-negative: from 0 with 3 stages, (0 + 3 - 1) % 3 =
		// 2.
		fase = (FaseId)( ( (int)fase + Fases.Todas.Length - 1 ) % Fases.Todas.Length );
		Atualizar();
	}

	public void AlternarPeriodo()
	{
		semana = !semana;
		Atualizar();
	}

	public void Fechar()
	{
		gameObject.SetActive( false );
	}

	void Atualizar()
	{
		titulo.text = Fases.Info( fase ).nome;
		textoPeriodo.text = Idioma.T( semana ? "DA SEMANA" : "GERAL" );
		lista.Carregar( fase , semana );
	}
}
