using UnityEngine;

public class RandomMaze : MonoBehaviour {
		
	public float mazeOneX = 0.17f;
	public float mazeTwoX;
	private float tempX;
	private float teampZ;
	public Transform moveBookMaster, moveBookSlave, tempBook;
	int position;
	/// <summary>
	/// Shifts the books left by 0, 1 or 2 times mazeOneX, chosen at random.
	/// </summary>
	void Awake(){
		//Random Maze location X axis, 0 = far right, 1 = middle, 2 = far left.
		//Level1-4 books are moved far right by 0.17
		position = Random.Range(0,3);
		Debug.Log(position);
		switch(position){
			case 0:		
				Debug.Log("Case 0");		
				break;
			case 1:
				Debug.Log("Case 1");
				MazeOne();
				break;
			case 2:
				Debug.Log("Case 2");
				MazeOne();
				MazeOne();
				break;
		}
	}
	
	
	void MazeOne(){
		moveBookMaster.position -= new Vector3(mazeOneX,0,0);
		moveBookSlave.position -= new Vector3(mazeOneX,0,0);
		// Hides tempBook whenever the maze moves at least once.
		tempBook.active = false;
	}	
}
