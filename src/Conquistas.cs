/*
 * Holds the achievement table as parallel arrays. Titulo, Objetivo and Recompensa come from the
 * Inspector, and Realizado holds progress copied from PlayerPrefs counters. Desafio cards read all
 * four arrays at one shared index, so the arrays must stay aligned. Each counter feeds several
 * consecutive entries: indexes 0 to 2 all read conDistancia, and conTank fills only 18 and 19.
 */
using UnityEngine;

public class Conquistas : MonoBehaviour
{
    public string[] Titulo;
    public int[] Objetivo;
    public int[] Recompensa;
    /// <summary>
    /// Fixed at twenty slots, 0 to 19. An index chosen from Titulo.Length must stay below 20 to
    /// land inside this array.
    /// </summary>
    public int[] Realizado = new int[20];

    // Start is called before the first frame update
    void Start()
    {

        // Every entry in a group of three gets the same counter value, so the entries differ only
        // by their Objetivo goal.
        Realizado[0] = PlayerPrefs.GetInt("conDistancia");
        Realizado[1] = PlayerPrefs.GetInt("conDistancia");
        Realizado[2] = PlayerPrefs.GetInt("conDistancia");
        Realizado[3] = PlayerPrefs.GetInt("conMoto");
        Realizado[4] = PlayerPrefs.GetInt("conMoto");
        Realizado[5] = PlayerPrefs.GetInt("conMoto");
        Realizado[6] = PlayerPrefs.GetInt("conCarro");
        Realizado[7] = PlayerPrefs.GetInt("conCarro");
        Realizado[8] = PlayerPrefs.GetInt("conCarro");

        Realizado[9] = PlayerPrefs.GetInt("conDroneMini");
        Realizado[10] = PlayerPrefs.GetInt("conDroneMini");
        Realizado[11] = PlayerPrefs.GetInt("conDroneMini");
        Realizado[12] = PlayerPrefs.GetInt("conDroneMedio");
        Realizado[13] = PlayerPrefs.GetInt("conDroneMedio");
        Realizado[14] = PlayerPrefs.GetInt("conDroneMedio");
        Realizado[15] = PlayerPrefs.GetInt("conRobo");
        Realizado[16] = PlayerPrefs.GetInt("conRobo");
        Realizado[17] = PlayerPrefs.GetInt("conRobo");
        Realizado[18] = PlayerPrefs.GetInt("conTank");
        Realizado[19] = PlayerPrefs.GetInt("conTank");
    }

    // Update is called once per frame
    void Update()
    {
        // The same copy runs every frame, so progress bars follow counters that change during play
        // without any extra call.
        Realizado[0] = PlayerPrefs.GetInt("conDistancia");
        Realizado[1] = PlayerPrefs.GetInt("conDistancia");
        Realizado[2] = PlayerPrefs.GetInt("conDistancia");
        Realizado[3] = PlayerPrefs.GetInt("conMoto");
        Realizado[4] = PlayerPrefs.GetInt("conMoto");
        Realizado[5] = PlayerPrefs.GetInt("conMoto");
        Realizado[6] = PlayerPrefs.GetInt("conCarro");
        Realizado[7] = PlayerPrefs.GetInt("conCarro");
        Realizado[8] = PlayerPrefs.GetInt("conCarro");

        Realizado[9] = PlayerPrefs.GetInt("conDroneMini");
        Realizado[10] = PlayerPrefs.GetInt("conDroneMini");
        Realizado[11] = PlayerPrefs.GetInt("conDroneMini");
        Realizado[12] = PlayerPrefs.GetInt("conDroneMedio");
        Realizado[13] = PlayerPrefs.GetInt("conDroneMedio");
        Realizado[14] = PlayerPrefs.GetInt("conDroneMedio");
        Realizado[15] = PlayerPrefs.GetInt("conRobo");
        Realizado[16] = PlayerPrefs.GetInt("conRobo");
        Realizado[17] = PlayerPrefs.GetInt("conRobo");
        Realizado[18] = PlayerPrefs.GetInt("conTank");
        Realizado[19] = PlayerPrefs.GetInt("conTank");
    }
}
