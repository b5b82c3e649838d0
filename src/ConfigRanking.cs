/*
 * Asset holding the ranking server address and the request timeout; RankingServico loads it from
 * Resources under the name ConfigRanking.
 */
using UnityEngine;

/// <summary>
/// Endereço do servidor do ranking, num asset na pasta Resources. Enquanto urlApi estiver vazia,
/// o jogo guarda o ranking só no aparelho.
/// </summary>
[CreateAssetMenu( menuName = "Ride For Love/Configuração do ranking" , fileName = "ConfigRanking" )]
public class ConfigRanking : ScriptableObject
{
	[Tooltip("Endereço completo da api.php, com https. Vazio: o jogo guarda o ranking só no aparelho.")]
	public string urlApi = "";

	/// <summary>
	/// Assigned to UnityWebRequest.timeout, which is in seconds.
	/// </summary>
	[Tooltip("Segundos até desistir do servidor.")]
	public int tempoLimite = 8;
}
