/*
 * Each frame until growthComplete is set, scrolls the material's texture offset and grows the
 * local scale, clamped to growthBorders. Texture tiling follows the x and z scale, so the texture
 * keeps its density as the surface widens.
 */
using UnityEngine;

public class MoveTileTexture : MonoBehaviour {
	
	public Vector2 textureMoveDirection = new Vector2(1,1);
	public float textureMoveSpeed = 5;

	public Transform currentTransform;
	public Material currentMaterial;

	public Vector3 growthVector = new Vector3(1, 0, 1);
	public Vector3 growthBorders = new Vector3(10, 2, 10);

	public bool growthComplete = false;

	private Vector2 newTextureOffset = Vector2.zero; 
	private Vector2 newTextureScale = Vector2.zero;

	private Vector3 vectorToClamp;

	void Start ()
	{
		currentTransform = transform;
		// Renderer.material gives this object its own material instance, so offset and scale
		// changes do not reach other renderers sharing it.
		currentMaterial = GetComponent<Renderer>().material;
	}

	void Update ()
	{
		if (!growthComplete)
		{
			MoveAndTileTexture();
			LavaGrow();
		}
	}
		
	// Метод для бегущей мелкой текстуры
	void MoveAndTileTexture()
	{
		newTextureOffset.x += textureMoveDirection.x * textureMoveSpeed * Time.deltaTime;
		newTextureOffset.y += textureMoveDirection.y * textureMoveSpeed * Time.deltaTime;

		newTextureScale.x = currentTransform.localScale.x;
		newTextureScale.y = currentTransform.localScale.z;
				
		currentMaterial.mainTextureOffset = newTextureOffset;   
		currentMaterial.mainTextureScale = newTextureScale;
	}

	void LavaGrow()
	{
		// Growth runs at twice textureMoveSpeed; with speed 5 and vector (1,0,1), x and z each
		// gain 10 units per second.
		currentTransform.localScale += growthVector * textureMoveSpeed * Time.deltaTime * 2;
		ClampGrowthVector();
	}

	void ClampGrowthVector()	{

		vectorToClamp = currentTransform.localScale;

		vectorToClamp.x = Mathf.Clamp(vectorToClamp.x, 0, growthBorders.x);
		vectorToClamp.y = Mathf.Clamp(vectorToClamp.y, 0, growthBorders.y);
		vectorToClamp.z = Mathf.Clamp(vectorToClamp.z, 0, growthBorders.z);

		currentTransform.localScale = vectorToClamp;

		// Unity's Vector3 equality is approximate, and all three clamped axes must sit at their
		// borders to finish.
		if (currentTransform.localScale == growthBorders)	{
			growthComplete = true;
		}
	}

}
