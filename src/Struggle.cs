/*
 * Runs a tap-to-struggle meter: each enable resets the image fill to 0.7, drains 0.08 every 0.2 s,
 * and adds 0.15 per click. Reaching 0 marks the player as failed, and reaching 1 sets
 * isMustGetOut; either way the panel deactivates itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Struggle : MonoBehaviour
{
    private PlayerControler player;
    private Image struggleImg;

    private void OnEnable()
    {
        player = GameObject.Find("player").GetComponent<PlayerControler>();
        struggleImg = GetComponent<Image>();
        struggleImg.fillAmount = 0.7f;
        StartCoroutine("StruggCd");
    }
    IEnumerator StruggCd()
    {
        while (true)
        {
            // Image clamps fillAmount to 0 to 1. Without clicks, 0.7 reaches 0 on the ninth drain,
            // about 1.8 s.
            struggleImg.fillAmount -= 0.08f;
            yield return new WaitForSeconds(0.2f);
            if (struggleImg.fillAmount <= 0)
            {
                player.isFail = true;
                StopCoroutine("StruggCd");
                ClosePanel();
            }
            else if (struggleImg.fillAmount >= 1)
            {
                break;
            }
        }

        player.isMustGetOut = true;
        StopCoroutine("StruggCd");
        ClosePanel();
    }

    private void Update()
    {
        if (Input.GetMouseButtonDown(0) && player.isFail == false)
        {
            struggleImg.fillAmount += 0.15f;
        }
    }

    private void ClosePanel()
    {
        gameObject.SetActive(false);
    }
}
