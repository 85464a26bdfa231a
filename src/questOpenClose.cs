/*
 * Toggles a quest tray between open and closed by playing a slide animation, then after 1.5
 * seconds swaps the toggle button's sprite to match the new state. The tray starts open.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class questOpenClose : MonoBehaviour
{
    Animator anim;
    public Sprite[] questTray;
    public Button openCloseBtn;
    bool isOpen = true;
    void Start()
    {
        anim = GetComponent<Animator>();
    }

    public void OpenClose()
    {
        isOpen = !isOpen;
        if (!isOpen)
        {
            anim.Play("QuestSlide"); StartCoroutine(wait(1));
        }
        else
        {
            anim.Play("QuestSlideR"); StartCoroutine(wait(0));

        }

    }
    IEnumerator wait(int x)
    {
        yield return new WaitForSeconds(1.5f);
        // Index 1 is shown after closing and index 0 after opening, so questTray needs two
        // sprites.
        openCloseBtn.GetComponent<Image>().sprite = questTray[x];
    }

}
