/*
 * The evolve guide's holder on the home screen; no screen reaches an evolve step yet.
 */
using UnityEngine;

public class EvolveHeroGuide : MonoBehaviour
{
}
