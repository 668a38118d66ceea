/*
 * Tracks an enemy's health and scales an optional health bar to the remaining fraction. Each hit
 * flashes the sprite red for 0.1 seconds. On death it adds the enemy's score to two PlayerPrefs
 * totals. Bosses award scoreMax and hand death to Enemy_Boss; other enemies award a random amount
 * and destroy themselves.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Enemy_Health : MonoBehaviour
{
    SpriteRenderer sprite;
    public float vidaMaxima;
    public float vida;
    public float percentualDeVida;
    public Transform barraDeVida;
    public int scoreMax;
    private int score;
    public bool boss;

    void Start()
    {
        sprite = GetComponent<SpriteRenderer>();
        vida = vidaMaxima;

        if (boss)
        {
            if (scoreMax > 1)
            {
                score = scoreMax;
            }
        }
        else
        {
            if (scoreMax > 1)
            {
                // This gives 1 to scoreMax-1; for example, scoreMax 5 yields 1 to 4. With scoreMax
                // 1 or less, score stays 0.
                score = Random.Range(1, scoreMax);
            }
        }
    }

    void Update()
    {
        percentualDeVida = vida / vidaMaxima;
        if (barraDeVida)
        {
            // Health 30 of 120 gives an x scale of 0.25, shrinking the bar along its local x axis.
            barraDeVida.localScale = new Vector3(percentualDeVida, 1, 1);
        }
    }

    public void AplicarDano(float dano)
    {
        StartCoroutine(DamageColor());
        if (boss)
        {
            vida -= dano;
            if (vida <= 0)
            {
                PlayerPrefs.SetInt("score_Temp", PlayerPrefs.GetInt("score_Temp") + score);
                PlayerPrefs.SetInt("score_Final", PlayerPrefs.GetInt("score_Final") + score);
                GetComponent<Enemy_Boss>().death = true;
            }
        }
        else
        {
            vida -= dano;
            if (vida <= 0)
            {
                PlayerPrefs.SetInt("score_Temp", PlayerPrefs.GetInt("score_Temp") + score);
                PlayerPrefs.SetInt("score_Final", PlayerPrefs.GetInt("score_Final") + score);
                Destroy(gameObject);
            }
        }
    }

    IEnumerator DamageColor()
    {
        sprite.color = Color.red;
        yield return new WaitForSeconds(0.1f);
        sprite.color = Color.white;
    }
}
