/*
 * The evolve guide's holder on the home screen; no screen reaches an evolve step.
 */
using UnityEngine;

public class EvolveHeroGuide : MonoBehaviour
{
}
