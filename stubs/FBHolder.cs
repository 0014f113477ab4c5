// Stand-in for the Facebook sign-in holder: no sign-in service is rebuilt, and no member is called.
using UnityEngine;

public class FBHolder : MonoBehaviour { }
