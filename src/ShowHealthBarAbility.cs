/*
 * Start and Update have empty bodies, so attaching this component changes nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowHealthBarAbility : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
    }
}
