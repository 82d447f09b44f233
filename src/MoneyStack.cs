/*
 * Pile of money notes that pays out when the player touches it. AddMoney stacks a new note above
 * the last one. On contact a coroutine takes every note from the top down, one per frame. Each
 * note drops to the ground and then flies to the player, crediting 20 on arrival.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MoneyStack : MonoBehaviour {

    private int m_Money = 0;
    private List<GameObject> m_MoneyList = new List<GameObject>();
	// Use this for initialization
	void Start () {
    }

	// Update is called once per frame
	void Update () {
		
	}

    public void AddMoney()
    {
        GameObject money = Instantiate(GameManager.Instance.m_MoneyPrefab, transform);
        // Notes sit 0.1 apart: the third note, with counter 2, goes at y 0.2.
        money.transform.localPosition = new Vector3(0, m_Money * 0.1f, 0);
        m_MoneyList.Add(money);
        m_Money++;
    }

    public void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            StartCoroutine(coCollected());
        }
    }

    IEnumerator coCollected()
    {
        Player player = GameManager.Instance.m_Player;
        LeanTweenType easeType = LeanTweenType.easeInQuad;

        // A snapshot is taken and the list and counter cleared, so notes added during collection
        // stack from the bottom and wait for the next pass.
        List<GameObject> allMoney = new List<GameObject>(m_MoneyList);
        m_MoneyList.Clear();
        m_Money = 0;

        for (int i = 0; i < allMoney.Count; i++)
        {
            // Walks from the last note added, the top, down to the first.
            GameObject go = allMoney[allMoney.Count - 1 - i];
            if (go == null)
            {
                continue;
            }

            // Unparented so it moves in world space, apart from the stack.
            go.transform.parent = null;
            Vector3 oldPos = go.transform.position;

            LeanTween.value(go, 0f, 1f, 0.3f).setOnUpdate((float val) =>
            {
                go.transform.position = new Vector3(oldPos.x, Mathf.Lerp(oldPos.y, 0, val), oldPos.z);
            }).setEase(easeType);

            // Starts after the 0.3 s drop plus i/40 s, so note 4 waits 0.4 s; the target is read
            // on each update, so notes follow a moving player.
            LeanTween.value(go, 0f, 1f, 0.8f).setOnUpdate((float val) =>
            {
                Vector3 target = new Vector3(player.transform.position.x, 0, player.transform.position.z);
                go.transform.position = Vector3.Lerp(new Vector3(oldPos.x, 0, oldPos.z), target, val);
            }).setOnComplete(() =>
            {
                // Each note credits 20, whatever the stack size.
                player.CollectCoin(go, 20);
                GameObject.Destroy(go);
            }).setEase(LeanTweenType.easeOutSine).setDelay(0.3f + i * 1f / 40);

            yield return new WaitForEndOfFrame();
        }
    }

}
