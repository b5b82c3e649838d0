/*
 * Tracks the daily refresh of challenges and the countdown to it. The date, as the number
 * yyyyMMdd, is saved under desafio_d. VerificaData returns true the first time it runs on a new day
 * and saves that day, so later calls on the same day return false. RetornaTempo formats the hours
 * and minutes left until midnight as HH:MM.
 */
using UnityEngine;
using System;

public class Diario2 : MonoBehaviour
{
    private DateTime localDate = DateTime.Now;

    private bool desafioDiario = true;
    private int desafioTime;

    private GameControl Game_c;

    private int dataAtual;
    private int dataGuarda;

    // Start is called before the first frame update
    void Start()
    {
        if (!PlayerPrefs.HasKey("desafio_d")){
            PlayerPrefs.SetInt("desafio_d", 0);
        }

        localDate = DateTime.Now;
        dataAtual = int.Parse(localDate.ToString("yyyyMMdd"));
        dataGuarda = PlayerPrefs.GetInt("desafio_d");

        Game_c = gameObject.GetComponent<GameControl>();

    }

    public bool VerificaData()
    {
        localDate = DateTime.Now;
        int d = int.Parse(localDate.ToString("yyyyMMdd"));

        dataAtual = d;
        dataGuarda = PlayerPrefs.GetInt("desafio_d");

        // desafio_d starts at 0, which no date equals, so the first check ever returns true. The
        // whole date is compared, so the same day number in a later month is a new day too.
        if (PlayerPrefs.GetInt("desafio_d") != d){

            // The new day is saved at once, so the caller must act on this single true result.
            PlayerPrefs.SetInt("desafio_d", d); // grava o dia novo

            // Pode gerar novo Desafio
            Debug.Log("Diferente");

            return(true);

        }else {
            // não pode gerar
            return(false);
        }
    }

    public string RetornaTempo()
    {
        localDate = DateTime.Now;

        // verifica a hora
        int hr = int.Parse(localDate.ToString("HH")); // hr atuais
        int timeHr = (24 - hr);
           
        // verifica os minutos
        int mm = int.Parse(localDate.ToString("mm")); // minutos atuais

        // Example: at 22:15, timeHr is 2 and then 1, and timemm is 45, giving "01:45". At 22:00,
        // mm becomes 60, timeHr stays 2 and the result is "02:00".
        if (mm == 0){mm = 60;} else {timeHr = timeHr - 1;}

        int timemm = (60 - mm);

        return(timeHr.ToString("00") + ":" + timemm.ToString("00"));

    }

}
