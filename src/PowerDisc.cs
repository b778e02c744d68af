/*
 * Player disc with exactly BasicDisc's behaviour under its own type.
 */
using UnityEngine;

public class PowerDisc : BasicDisc {

}
