/*
 * Four movement directions, with None as a fifth value.
 */
using UnityEngine;

public enum direction {
	Up,
	Right,
	Down,
	Left,
	None
};
