using UnityEngine;

public static class Helpers
{
	public static Transform FindTransform(Transform parent, string name){
		Transform result;
		// The parent itself is checked first. GetComponentsInChildren also includes the parent, so
		// this only skips the loop.
		if(parent.name == name){
			result = parent;
		}else{
			result = null;
			//search in all the children transform and find the one named as we want
   			foreach (Transform obj in parent.GetComponentsInChildren<Transform>()) {
				// Returns the first match in depth-first order. The result is null if there is no
				// match.
				if(obj.name == name){
					result = obj;
					break;
				}
	        }
		}
		
		return result;
	}
	
	public static void RandomizeArray(object[] arr)
	{
	    for (int i = arr.Length - 1; i > 0; i--)
	    {
            // Random.Range with ints excludes the upper bound, so r runs from 0 to i and an
            // element may stay where it is.
            int r = Random.Range(0, i + 1);
	        object tmp = arr[i];
	        arr[i] = arr[r];
	        arr[r] = tmp;
	    }
	}
}
