// Stand-in for Photon PUN, the network service that carries the ball: one local player in a
// room that lets views be taken over. A view starts owned by the scene (owner 0) and
// RequestOwnership hands it to the local player at once.
using UnityEngine;

namespace Photon {

	public class MonoBehaviour : UnityEngine.MonoBehaviour {
		/// <summary>The PhotonView on the same object.</summary>
		public PhotonView photonView { get { return GetComponent<PhotonView>(); } }
	}
}

public class PhotonView : Component {
	public int ownerId;

	public void RequestOwnership () { ownerId = PhotonNetwork.player.ID; }
}

public class PhotonPlayer {
	public int ID;
}

public static class PhotonNetwork {
	public static readonly PhotonPlayer player = new PhotonPlayer { ID = 1 };
}
