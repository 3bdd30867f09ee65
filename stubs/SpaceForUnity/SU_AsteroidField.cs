// Stand-in for Space for Unity: SU_AsteroidField (the type only).
using UnityEngine;

public class SU_AsteroidField : MonoBehaviour { }
