/*
 * Unity component holding a public RandomTalkSound field; its Awake and Update methods are empty.
 */
using UnityEngine;

public class Starter : MonoBehaviour
{
    public RandomTalkSound RandomizeSound;

    void Awake()
    {
    }
    void Update()
    {
    }
}
