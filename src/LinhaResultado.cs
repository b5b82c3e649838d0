/*
 * Holds the references for one result row, namely its layout rect, canvas group and name and value
 * texts, for other code to set.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Uma linha do resultado.
/// </summary>
public class LinhaResultado : MonoBehaviour
{
    public RectTransform corpo;
    public CanvasGroup grupo;
    public Text nome;
    public Text valor;
}
