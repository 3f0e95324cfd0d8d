/*
 * Declares an empty component with no fields or behavior.
 */
using UnityEngine;
using A;
public class TestController : MonoBehaviour {

}
