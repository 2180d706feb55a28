/*
 * Empty component whose Start and Update do nothing.
 */
using UnityEngine;

public class PeopleController : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
    }
}
