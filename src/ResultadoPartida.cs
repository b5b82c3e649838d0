/*
 * Holds one match's numbers and derives its score. The score is base points plus the mini boss
 * bonus, plus a boss bonus and a time bonus on a win. The sum is then multiplied by the ship count
 * and a no-damage factor.
 */
using System.Collections.Generic;
using UnityEngine;

// Resultado de uma partida, compartilhado entre a fase e a tela de ranking.
public class ResultadoPartida
{
    public const int BonusChefe = 5000;
    public const int BonusTempoMaximo = 3000;
    public const int PerdaPorSegundo = 25;
    public const int MultiplicadorSemDano = 2;
    public const int ChavesPorVitoria = 3;

    public FaseId fase;
    public bool venceu;
    public int pontosBase;
    public int bonusMiniChefes;
    public int motos;
    public bool semDano;
    public float tempoChefe;

    // Placar já mostrado na tela de vitória, gravado na tela de ranking
    public float tempoTotal;
    public float distancia;
    public int miniChefes;
    public readonly List<int> pilotos = new List<int>();
    public int chaves;
    public bool recorde;
    public bool liberouRoupas;

    /// <summary>
    /// The time is truncated before multiplying: 40.7 s costs 40 × 25 = 1000, leaving 2000. From
    /// 120 s on, the bonus is 0.
    /// </summary>
    public int BonusTempo => venceu
        ? Mathf.Max(0, BonusTempoMaximo - (int)tempoChefe * PerdaPorSegundo) : 0;
    public int BonusVitoria => venceu ? BonusChefe : 0;
    // Quantidade de Naves na partida (mínimo 1): o bônus soma uma vez por Nave
    public int MultMotos => venceu ? Mathf.Max(1, motos) : 1;
    public int MultSemDano => venceu && semDano ? MultiplicadorSemDano : 1;

    public int Soma => pontosBase + bonusMiniChefes + BonusVitoria + BonusTempo;
    /// <summary>
    /// On a loss both multipliers are 1. A win with 10000 base points, a 2000 time bonus, two ships
    /// and no damage totals 17000 × 2 × 2 = 68000.
    /// </summary>
    public int Total => Soma * MultMotos * MultSemDano;
}
