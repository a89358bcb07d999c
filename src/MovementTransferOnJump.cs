/*
 * Lists four serializable modes for carrying movement into a jump.
 */
using System;
using Boo.Lang.Runtime;

[System.Serializable]
public enum MovementTransferOnJump
{
	None,
	InitTransfer,
	PermaTransfer,
	PermaLocked,
}
