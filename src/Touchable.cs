/*
 * Button subclass adding no members; it behaves exactly like a Button.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Touchable : Button {
}
