/*
 * Animator state behaviour with no overridden callbacks, so it adds nothing to the states it is
 * attached to.
 */
using UnityEngine;

public class ControlWarningCabina : StateMachineBehaviour {

}
