/*
 * Defines three connection kinds: PC, FrontFacing and BackFacing.
 */
using UnityEngine;

public enum ConnectType
{
    PC, FrontFacing, BackFacing
}
