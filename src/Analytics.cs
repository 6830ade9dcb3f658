/*
 * Shares one analytics client, created at class load, through a static field.
 */
using UnityEngine;

public class Analytics : MonoBehaviour {

    public static GoogleUniversalAnalytics gua = new GoogleUniversalAnalytics();
}
