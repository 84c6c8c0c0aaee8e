/*
 * Subclasses UIInput without adding or overriding any of its members.
 */
using UnityEngine;

public class UIInputSaved : UIInput {
}
