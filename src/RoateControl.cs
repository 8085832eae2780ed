/*
 * The route of a story level, on the object named roate: its children are the apertures, in the
 * order they are to be flown. m_num is their count and m_array holds those flown through so far.
 * Each frame the next aperture is checked: once the helicopter is within reach of its centre
 * (reach times the aperture's largest scale) it is added and the aperture sound plays. With no
 * children the route is done from the start.
 */
using UnityEngine;
using System.Collections;

public class RoateControl : MonoBehaviour
{
	public int m_num;
	public ArrayList m_array = new ArrayList();
	public float reach = 3.0f;

	private Transform _heli;

	void Awake()
	{
		m_num = transform.childCount;
	}

	void Update()
	{
		if(m_array.Count >= m_num)
		{
			return;
		}
		if(!_heli)
		{
			GameObject player = GameObject.Find("Player");
			if(!player || !player.GetComponent<PlayerManager>() || !player.GetComponent<PlayerManager>()._heliPhysics)
			{
				return;
			}
			GameObject model = player.GetComponent<PlayerManager>()._heliPhysics.heliModel;
			if(!model)
			{
				return;
			}
			_heli = model.transform;
		}
		Transform next = transform.GetChild(m_array.Count);
		Vector3 scale = next.lossyScale;
		float distance = reach * Mathf.Max(scale.x, Mathf.Max(scale.y, scale.z));
		if(Vector3.Distance(_heli.position, next.position) <= distance)
		{
			m_array.Add(next.gameObject);
			Debug.Log("Aperture " + m_array.Count + "/" + m_num);
			SoundControl.instance.PlaySound(SoundEnum.Aperture);
		}
	}
}
