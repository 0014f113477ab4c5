// Stand-in for the blur camera image effect: nothing is rendered, it only holds enabled.
using UnityEngine;

public class Blur : MonoBehaviour { }
