/*
 * Shows the four speakers that PurchasedItemState marks as bought (state 1) and loops their
 * animations while AnimateSpeaker(true) is set. It also derives a reward bonus from the same
 * purchase states.
 */
using UnityEngine;

public class SpeakerCtrl : MonoBehaviour
{
    private bool mAnimate = false;

    public GameObject[] speakers = new GameObject[4];
    public GameObject smokePrefab;

    void Start()
    {
        ShowSpeaker();
    }

    void Update()
    {
        if (mAnimate)
        {
            // Indices 0 to 3 are cast directly to the Speaker enum, so the array needs four
            // entries in that order.
            for (int i = 0; i < 4; i++)
            {
                if (speakers[i].gameObject.active)
                {
                    if (!speakers[i].gameObject.animation.isPlaying)
                    {
                        speakers[i].gameObject.animation.Play();
                    }
                }
            }
        }
    }

    public float GetRewardRatio() {
        float res = 0;
        for (int i = 0; i < 4; i++) {
            if (PurchasedItemState.getSpeakerState((PurchasedItemState.Speaker)i) == 1)
            {
                // Adds 0.2 per bought speaker: two bought gives 0.4, and all four give 0.8.
                res += 0.2f;
            }
        }
        return res;
    }
    public void HideSpeaker()
    {
        for (int i = 0; i < 4; i++)
        {
            if (speakers[i].gameObject.active)
            {
                speakers[i].gameObject.SetActiveRecursively(false);
            }
        }
    }

    public void SetSmoke()
    {
        for (int i = 0; i < 4; i++)
        {
            // Smoke spawns one unit below each of the four slots, including hidden ones, and is
            // destroyed after three seconds.
            GameObject smoke = (GameObject)Instantiate(smokePrefab, speakers[i].transform.position - Vector3.up, Quaternion.identity);
            Destroy(smoke, 3f);
        }
    }

    public void ShowSpeaker()
    {
        for (int i = 0; i < 4; i++)
        {
            if (PurchasedItemState.getSpeakerState((PurchasedItemState.Speaker)i) == 1)
            {
                speakers[i].gameObject.SetActiveRecursively(true);
            }
            else
            {
                speakers[i].gameObject.SetActiveRecursively(false);
            }
        }
    }

    public void AnimateSpeaker(bool animate)
    {
        mAnimate = animate;
    }
}
