/*
 * Defines five bomb power-up kinds, numbered 0 to 4 in declaration order.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using admob;

public enum Powerup
{
    SimpleBomb,
    CrossBomb,
    ColorBomb,
    HorisontalBomb,
    VerticalBomb,
}
