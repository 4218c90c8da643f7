/*
 * Holds a message type and an attribute id, with no behavior.
 */
using UnityEngine;

public class GUIMessage
{
	public MESSAGETYPE MessageId;
	public int AttributeId;

}
