/*
 * Trails short-lived spark effects behind the object. Update spawns a small tinted spark at a
 * random offset along the forward, right and up axes, tracks each spark and its age in parallel
 * lists, and destroys it once it is older than 0.1 s. OnDestroy removes any sparks that remain.
 */
using System.Collections.Generic;
using UnityEngine;

public class IceArrowScript : MonoBehaviour {

    public GameObject effectPrefab;
    List<GameObject> effects;
    List<float> effectTimes;

    void Start() {
        effects = new List<GameObject>();
        effectTimes = new List<float>();
    }

    void Update() {

        if (Random.Range(0f, 60f) < 60) {
            GameObject sparkSmall = Instantiate<GameObject>(effectPrefab);
            sparkSmall.transform.localScale = Vector3.one * .2f;
            sparkSmall.transform.position = transform.position + transform.forward * Random.Range(0f, 1f) + transform.right * Random.Range(0f, 1f) + transform.up * Random.Range(-1f, 1f) * 0.5f;
            sparkSmall.transform.rotation = Quaternion.identity;
            sparkSmall.GetComponent<CSSEffectScript>().chosenSprite = 9;
            sparkSmall.GetComponent<SpriteRenderer>().color = new Color(0.67f, 0.84f, 0.9f);
            effects.Add(sparkSmall);
            effectTimes.Add(0);
        }

        // effects and effectTimes stay index-aligned. After entry i is removed, the index steps
        // back so the next entry, which now sits at i, is not skipped.
        for (int i = 0; i < effects.Count; i++) {
            effectTimes[i] += Time.deltaTime;
            if (effectTimes[i] > 0.1f) {
                Destroy(effects[i]);
                effects.RemoveAt(i);
                effectTimes.RemoveAt(i);
                i--;
            }
        }
    }

    private void OnDestroy() {
        foreach (GameObject g in effects) {
            Destroy(g);
        }
    }
}
