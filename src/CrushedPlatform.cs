/*
 * Keeps the Animator off on each enable and disable until CrushedPlatformTrigger turns it on;
 * _Disable deactivates the object.
 */
using UnityEngine;

public class CrushedPlatform : MonoBehaviour {

  Animator _animator;

  void Awake() {
    _animator = GetComponent<Animator>();
  }

  void OnEnable() {
    _animator.enabled = false;
  }

  void OnDisable() {
    _animator.enabled = false;
  }

  void _Disable() {
    gameObject.SetActive(false);
  }
}
