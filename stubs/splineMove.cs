// A stand-in for the waypoint library's splineMove: walks its object along its waypoints at its speed.
using UnityEngine;

namespace SWS {
	public class splineMove : MonoBehaviour {
		public Vector3[] waypoints;
		public float speed = 1f;
		int next;
		bool stopped;

		void Update () {
			if (stopped || next >= waypoints.Length) return;
			Vector3 way = waypoints[next] - transform.position;
			float step = speed * Time.deltaTime;
			if (way.magnitude <= step) transform.position = waypoints[next++];
			else transform.position = transform.position + way.normalized * step;
		}

		public void Stop () { stopped = true; }
	}
}
