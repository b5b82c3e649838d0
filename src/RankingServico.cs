/*
 * Ranking client that sends form POSTs to a server and falls back to the device record when there
 * is no server or a request fails. A match calls IniciarPartida to get a one-use token, Enviar
 * spends that token to submit the score, and Buscar reads a stage's top list. Requests run as
 * coroutines on a lazily created object that survives scene loads. Callers always get a response,
 * either the server's or a local one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Uma posição do ranking.
/// </summary>
[Serializable]
public class EntradaRanking
{
	public int    posicao;
	public string apelido;
	public int    pontos;
	public bool   eu;
}

/// <summary>
/// Mirrors the server's JSON reply; JsonUtility fills the fields by matching their names.
/// </summary>
[Serializable]
public class RespostaRanking
{
	public bool               ok;
	public string             erro;
	public string             token;
	public int                posicao;
	public int                total;
	public List<EntradaRanking> top = new List<EntradaRanking>();

	[NonSerialized] public bool local;   // preenchido aqui, nunca vem do JSON
}

/// <summary>
/// Cliente do ranking. Conversa com a api.php por POST de formulário. Se o endereço estiver
/// vazio ou a rede falhar, o ranking vira "local", com o recorde do aparelho.
/// </summary>
public class RankingServico : MonoBehaviour
{
	static RankingServico instancia;

	public static RankingServico Instancia
	{
		get
		{
			// Created on first use and kept across scene loads. A missing ConfigRanking asset
			// leaves config null, which makes TemServidor false.
			if ( instancia == null )
			{
				GameObject objeto = new GameObject( "RankingServico" );
				DontDestroyOnLoad( objeto );
				instancia = objeto.AddComponent<RankingServico>();
				instancia.config = Resources.Load<ConfigRanking>( "ConfigRanking" );
			}
			return instancia;
		}
	}

	ConfigRanking config;
	string tokenPartida;

	bool TemServidor
	{
		get { return config != null && !string.IsNullOrEmpty( config.urlApi ); }
	}

	/// <summary>Id do aparelho, criado uma vez e guardado.</summary>
	public static string Jogador
	{
		get
		{
			string id = PlayerPrefs.GetString( "jogador_id" , "" );
			if ( string.IsNullOrEmpty( id ) )
			{
				// The N format gives 32 hex digits without hyphens. The id is saved at once so
				// later reads return the same value.
				id = Guid.NewGuid().ToString( "N" );
				PlayerPrefs.SetString( "jogador_id" , id );
				PlayerPrefs.Save();
			}
			return id;
		}
	}

	public static string Apelido
	{
		get { return PlayerPrefs.GetString( "apelido" , "" ); }
		set { PlayerPrefs.SetString( "apelido" , LimparApelido( value ) ); PlayerPrefs.Save(); }
	}

	/// <summary>
	/// Trims the text, keeps only letters, digits, spaces, underscores, hyphens and dots, and stops
	/// at 16 kept characters. It trims again in case the cut ends on a space, so "  Ana!!
	/// Silva___Costa " gives "Ana Silva___Cost".
	/// </summary>
	public static string LimparApelido( string texto )
	{
		string limpo = "";
		string entrada = ( texto ?? "" ).Trim();
		for ( int i = 0 ; i < entrada.Length ; i++ )
		{
			char c = entrada[i];
			if ( char.IsLetterOrDigit( c ) || c == ' ' || c == '_' || c == '-' || c == '.' ) limpo += c;
			if ( limpo.Length == 16 ) break;
		}
		return limpo.Trim();
	}

	/// <summary>Guarda o token desta partida; é o que impede pontuar sem ter começado a jogar.</summary>
	public void IniciarPartida( FaseId fase )
	{
		// Cleared first so a token from an earlier match is never reused. It stays null if there
		// is no server or the request fails, and Enviar then only fetches the ranking.
		tokenPartida = null;
		if ( !TemServidor ) return;

		WWWForm form = new WWWForm();
		form.AddField( "acao" , "inicio" );
		form.AddField( "fase" , Fases.Info( fase ).chave );
		form.AddField( "jogador" , Jogador );
		StartCoroutine( Pedir( form , r => { if ( r != null && r.ok ) tokenPartida = r.token; } ) );
	}

	/// <summary>Envia a partida e devolve o resultado (posição, top 5). Offline, lê o recorde local.</summary>
	public void Enviar( ResultadoPartida dados , Action<RespostaRanking> aoTerminar )
	{
		// This also falls back when Enviar runs before the start reply has arrived, because the
		// token is still null then.
		if ( !TemServidor || string.IsNullOrEmpty( tokenPartida ) || Apelido.Length == 0 )
		{
			// Sem servidor ou sem apelido: mostra o ranking salvo, sem pontuar nada agora.
			Buscar( dados.fase , false , aoTerminar );
			return;
		}

		WWWForm form = new WWWForm();
		form.AddField( "acao" , "fim" );
		form.AddField( "token" , tokenPartida );
		form.AddField( "fase" , Fases.Info( dados.fase ).chave );
		form.AddField( "jogador" , Jogador );
		form.AddField( "apelido" , Apelido );
		form.AddField( "pontos" , dados.Total );
		form.AddField( "base" , dados.pontosBase );
		form.AddField( "bonus" , dados.bonusMiniChefes );
		form.AddField( "venceu" , dados.venceu ? 1 : 0 );
		form.AddField( "motos" , dados.motos );
		form.AddField( "semDano" , dados.semDano ? 1 : 0 );
		form.AddField( "tempoChefe" , (int)dados.tempoChefe );
		form.AddField( "tempoTotal" , (int)dados.tempoTotal );
		form.AddField( "miniChefes" , dados.miniChefes );

		// Cleared before the request, so a second Enviar for the same match takes the fallback
		// path.
		tokenPartida = null; // uma partida = um token
		StartCoroutine( Pedir( form , r => aoTerminar( r != null && r.ok ? r : Local( dados.fase ) ) ) );
	}

	public void Buscar( FaseId fase , bool semana , Action<RespostaRanking> aoTerminar )
	{
		if ( !TemServidor )
		{
			// Offline, the callback runs synchronously, before Buscar returns.
			aoTerminar( Local( fase ) );
			return;
		}

		WWWForm form = new WWWForm();
		form.AddField( "acao" , "top" );
		form.AddField( "fase" , Fases.Info( fase ).chave );
		form.AddField( "jogador" , Jogador );
		form.AddField( "periodo" , semana ? "semana" : "geral" );
		StartCoroutine( Pedir( form , r => aoTerminar( r != null && r.ok ? r : Local( fase ) ) ) );
	}

	IEnumerator Pedir( WWWForm form , Action<RespostaRanking> aoTerminar )
	{
		using ( UnityWebRequest pedido = UnityWebRequest.Post( config.urlApi , form ) )
		{
			// On timeout, the result is not Success and the callback receives null.
			pedido.timeout = config.tempoLimite;
			yield return pedido.SendWebRequest();

			RespostaRanking resposta = null;
			if ( pedido.result == UnityWebRequest.Result.Success )
			{
				try
				{
					// JsonUtility throws ArgumentException on malformed JSON, and the response
					// then stays null.
					resposta = JsonUtility.FromJson<RespostaRanking>( pedido.downloadHandler.text );
				}
				catch ( ArgumentException )
				{
					Debug.LogWarning( "Ranking: resposta inválida do servidor." );
				}
			}
			else
			{
				Debug.LogWarning( "Ranking: " + pedido.error );
			}

			// Called exactly once, with null on any failure; callers turn null or ok false into
			// Local.
			aoTerminar( resposta );
		}
	}

	static RespostaRanking Local( FaseId fase )
	{
		RespostaRanking r = new RespostaRanking { ok = true , local = true };
		int recorde = Progresso.Recorde( fase );
		// With a record, the single entry is position 1 and flagged eu, so its row is highlighted.
		// With no record, top stays empty.
		if ( recorde > 0 )
		{
			string nome = Apelido.Length > 0 ? Apelido : Idioma.T( "VOCÊ" );
			r.top.Add( new EntradaRanking { posicao = 1 , apelido = nome , pontos = recorde , eu = true } );
		}
		return r;
	}
}
