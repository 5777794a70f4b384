/*
 * Unity component type for actors whose constructor does nothing.
 */
using UnityEngine;
using Horizon;

namespace DorvaRo
{
    public class Actor : MonoBehaviour
    {
        public Actor()
        {

        }
    }
}
