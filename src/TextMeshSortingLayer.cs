using UnityEngine;

/// <summary>
/// Sets the mesh sorting order once at start so the text draws above sprites.
/// </summary>
public class TextMeshSortingLayer : MonoBehaviour {


    public int TextSortingLayer;

    void Start() {
        GetComponent<MeshRenderer>().sortingOrder = TextSortingLayer;
    }

    // Update is called once per frame
    void Update() {

    }
}
