/*
 * Holds a display name for an editor piece, set in the inspector, defaulting to "Piece".
 */
using UnityEngine;

public class EditorPieceName : MonoBehaviour {
    [SerializeField]
    private string pieceName = "Piece";
    public string PieceName {
        get {
            return pieceName;
        }
    }
}
