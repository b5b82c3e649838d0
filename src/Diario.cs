/*
 * Controls a timed bonus key: the player takes one star, then must wait a few minutes, measured by
 * the minute of the hour. The state lives in PlayerPrefs: bonus_d is 1 when the key is available
 * and 0 while waiting, and bonus_t holds the minute the wait began. While waiting, Update checks
 * the clock only when Game_c.Estado_Game() is false. Ganhar pays one star and calls Bloqueado.
 * Diario_interno reads RetornaEstado and RetornaTempo to drive the button.
 */
using UnityEngine;
using System;

public class Diario : MonoBehaviour
{

    private DateTime localDate = DateTime.Now;

    private bool bonusDiario = true;
    private int bonusTime;

    private GameControl Game_c;
    private Financeiro Banco;

    // Start is called before the first frame update
    void Start()
    {
        Banco = gameObject.GetComponent<Financeiro>();
        Game_c = gameObject.GetComponent<GameControl>();

        if (!PlayerPrefs.HasKey("bonus_d")){
            PlayerPrefs.SetInt("bonus_d", 1);
        }

        // A first run gets bonus_d = 1 above, so the key is available at once.
        if (PlayerPrefs.GetInt("bonus_d") == 1){
            bonusDiario = true;
        }else {
            bonusDiario = false;
        }

        if (!PlayerPrefs.HasKey("bonus_t")){
            PlayerPrefs.SetInt("bonus_t", 0);
        }
        bonusTime = PlayerPrefs.GetInt("bonus_t");
    }

    // Update is called once per frame
    void Update()
    {
        if (bonusDiario == false){
            if (Game_c.Estado_Game() == false){
                VerificarTempo();
            }
        }
    }

    private void VerificarTempo()
    {
        
        localDate = DateTime.Now;

        int minutos = int.Parse(localDate.ToString("mm")); // minutos atuais

        // A minute below bonusTime is in the next hour, so it counts as 60 more.
        if (minutos < bonusTime){
            minutos += 60;
        }

        // Example: blocked at minute 10 gives maisCinco 15, so the key comes back at minute 16,
        // the first minute greater than 15; blocked at 57, it comes back at minute 3 (63).
        int maisCinco = bonusTime + 5;

        if (minutos > maisCinco){
            // The stored minute is turned back into the hour before it is saved as the new bonus_t.
            if (minutos > 59)
                minutos -= 60;
            // libera ganhar estrela
            bonusDiario = true;
            PlayerPrefs.SetInt("bonus_d", 1);
            PlayerPrefs.SetInt("bonus_t", minutos);
            bonusTime = minutos;

        }

    }

    public int RetornaTempo()
    {
        localDate = DateTime.Now;

        int minutos = int.Parse(localDate.ToString("mm")); // minutos atuais

        if (minutos < bonusTime){
            minutos += 60;
        }

        int maisCinco = bonusTime + 5;

        // Minutes left, using the same arithmetic as VerificarTempo: blocked at 10 and now at 12
        // gives 15 - 12 = 3.
        return(maisCinco - minutos);

    }

    public bool RetornaEstado()
    {
        return(bonusDiario);
    }


    public void Liberado()
    {

    }

    /// <summary>
    /// Starts the wait by clearing the flag and recording the current minute, both in memory and in
    /// PlayerPrefs.
    /// </summary>
    public void Bloqueado()
    {
        bonusDiario = false;
        PlayerPrefs.SetInt("bonus_d", 0);

        localDate = DateTime.Now;
        int minuto = int.Parse(localDate.ToString("mm"));

        PlayerPrefs.SetInt("bonus_t", minuto);

        bonusTime = minuto;
    }

    public void Ganhar()
    {
        Banco.AdicionaEstrela(1);

        Bloqueado();
    }
}
