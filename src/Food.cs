/*
 * Makes objects edible. Check finds or attaches a Food component. Eat raises a progress fraction
 * by damage over size; at one it reports the size to the eater and removes the object, unless the
 * food is infinite. Awake derives a missing size from renderer bounds and keeps the non-trigger
 * colliders that SetTrigger toggles.
 */
using SWS;
using System.Collections.Generic;
using UnityEngine;

public class Food : MonoBehaviour
{
    public bool infinite;
    public float size;
    public float progress;

    public bool isSpecial;

    public bool needToDestroyParent;

    public List<Collider> colliders;

    public static Food Check(GameObject target)
    {
        if (target == null)
        {
            return null;
        }
        Food food = target.GetComponent<Food>();
        if (food == null)
        {
            food = target.GetComponentInParent<Food>();
        }
        if (food == null)
        {
            // On an active object AddComponent runs Awake at once, so size is first summed from
            // renderers and then replaced by the animal's size below.
            food = target.AddComponent<Food>();

            Animal animal = target.GetComponent<Animal>();
            if (animal != null)
            {
                food.size = animal.size;

                if (LANRIDOR.GameManager.Instance.IsAngryAnimal)
                {
                    food.healthRestore = 10;
                }

                if (animal.GetAbility<BossAbility>() != null)
                {
                    food.isSpecial = true;
                }
            }
        }
        return food;
    }

    public float healthRestore = 15;
    public float satietyRestore = 15;

    void Awake()
    {
        if (size == 0)
        {
            Renderer[] rends = GetComponentsInChildren<Renderer>();
            foreach (Renderer rend in rends)
            {
                size += rend.bounds.size.magnitude;
            }
        }

        colliders = new List<Collider>(GetComponentsInChildren<Collider>());
        // i-- revisits the same index after a removal shifts the list left.
        for (int i = 0; i < colliders.Count; i++)
        {
            if (colliders[i].isTrigger)
            {
                colliders.RemoveAt(i);
                i--;
            }
        }
    }

    public float Eat(EatAbility target, float damage)
    {
        // Returns the clamped progress gained. Size 4, progress 0.5 and damage 3 give 1.25, which
        // calls Ate(4) and returns 1 - 0.5 = 0.5.
        float oldProgress = progress < 1 ? progress : 1;
        if (progress < 1)
        {
            progress += (damage / size);
            if (progress >= 1)
            {
                target.Ate(size);
                if (!infinite)
                {
                    // Vector3.down * -999999 points up, moving the object far away during its
                    // one-second destroy delay.
                    transform.position = Vector3.down * -999999;
                    Destroy(gameObject, 1);

                    // The parent is destroyed only when this is its last child, a moment after the
                    // child.
                    if (needToDestroyParent && transform.parent.childCount == 1)
                    {
                        Destroy(transform.parent.gameObject, 1.1f);
                    }
                }
                else
                {
                    progress = 0;
                }
            }
        }
        float newProgress = progress < 1 ? progress : 1;
        return newProgress - oldProgress;
    }

    public void SetTrigger(bool isTrigger)
    {
        foreach (Collider collider in colliders)
        {
            collider.isTrigger = isTrigger;
        }
    }
}
