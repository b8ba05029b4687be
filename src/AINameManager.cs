/*
 * Gives an AI opponent a random display name and a random country flag sprite once at start, so
 * its look varies per load.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class AINameManager : MonoBehaviour {

    public Image countryImg;
    public TextMesh aiUserName;
    public string[] randomUserNames;
    public Sprite[] countryImgs;

    void Start () {
        // Random.Range with int arguments excludes the upper bound, so each index falls within 0
        // to Length-1.
        int randomNameIndex = UnityEngine.Random.Range(0,randomUserNames.Length);
        aiUserName.text = randomUserNames[randomNameIndex];

        int randomCountryImgsIndex = UnityEngine.Random.Range(0, countryImgs.Length);
        countryImg.sprite = countryImgs[randomCountryImgsIndex];
    }

    void Update () {
    }
}
