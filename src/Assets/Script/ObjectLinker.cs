/*
 * On Awake, clones the transform assigned to Object as a child of this object, applying local
 * position, rotation and scale from either the override fields or the source. It can give the
 * clone the source's name and copy this object's tag and layer onto the clone and, optionally, its
 * descendants. GetObject returns that clone, or null if Object was unassigned or Awake has not
 * run.
 */
using System;
using UnityEngine;

public class ObjectLinker : MonoBehaviour
{
	/// <summary>
	/// NONE leaves tag or layer untouched, COPY sets it only on the clone's root, and
	/// COPY_RECURSIVE sets it on the root and each descendant.
	/// </summary>
	public enum Option
	{
		NONE,
		COPY,
		COPY_RECURSIVE,
	}

	public Transform	Object;
	public bool			RemoveClone;

	public Option		TagOption;
	public Option		LayerOption;
	public bool			OverridePosition;
	public Vector3		Position;

	public bool			OverrideRotation;
	public Vector3		Rotation;

	public bool			OverrideScale;
	public Vector3		Scale;

	private Transform	m_Object;

	private void Awake()
	{
		m_Object	= null;

		if (Object == null)
		{
			return;
		}

		var obj	= (Transform)GameObject.Instantiate(Object);

		obj.parent			= transform;
		// These are set after parenting, so they are relative to this transform.
		obj.localPosition	= (OverridePosition == true) ? Position : Object.localPosition;
		// Rotation is read as Euler angles in degrees.
		obj.localRotation	= (OverrideRotation == true) ? Quaternion.Euler(Rotation) : Object.localRotation;
		obj.localScale		= (OverrideScale == true) ? Scale : Object.localScale;

		if (RemoveClone == true)
		{
			// Without this, the clone keeps Unity's "(Clone)"-suffixed name.
			obj.name	= Object.name;
		}

		// 子オブジェクトも操作する場合は毎フレーム処理しないといかんの
		var tag					= gameObject.tag;
		var layer				= gameObject.layer;
		// The array also holds obj itself, so the recursive options reapply the root's tag and
		// layer; inactive descendants are left out by this overload.
		var subTransformArray	= obj.GetComponentsInChildren<Transform>();

		// 親
		if (TagOption == Option.COPY || TagOption == Option.COPY_RECURSIVE)
		{
			obj.gameObject.tag	= tag;
		}

		if (LayerOption == Option.COPY || LayerOption == Option.COPY_RECURSIVE)
		{
			obj.gameObject.layer	= layer;
		}

		// 子
		if (subTransformArray != null)
		{
			for (int i = 0; i < subTransformArray.Length; i += 1)
			{
				if (TagOption == Option.COPY_RECURSIVE)
				{
					subTransformArray[i].gameObject.tag	= tag;
				}

				if (LayerOption == Option.COPY_RECURSIVE)
				{
					subTransformArray[i].gameObject.layer	= layer;
				}
			}
		}

		// Assigned last, so it stays null when Object is null.
		m_Object	= obj;
	}

	public Transform GetObject()
	{
		return m_Object;
	}
}
