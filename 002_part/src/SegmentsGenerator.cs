using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lays the track as a tree of segments: each laid segment is attached at an exit
/// (NextSegmentPoints[i]) of the one before it, a tee gets a branch at each exit, and segments
/// are kept laid segmentsAhead deep in front of the player and removed once left behind.
/// Random mode picks from the current category by SpawningWeight; Sequential mode lays the
/// categories' segments in order (the tutorial lessons).
/// </summary>
public class SegmentsGenerator : MonoBehaviour
{
	public enum GenerationModes
	{
		Random,
		Sequential
	}

	public static SegmentsGenerator Instance;

	public GenerationModes generationMode = GenerationModes.Random;
	public SegmentCategory[] segmentCategories;
	public int CurrentCategoryIndex;
	/// <summary>
	/// The start segment of the scene (the pagoda of the menu); it is never destroyed.
	/// </summary>
	public Segment pagodaStartSegment;
	/// <summary>
	/// Prefab laid at this object's place instead of the pagoda while SpawnAlternateStartSegment
	/// is set; the sequential lessons set it once they are past the first category.
	/// </summary>
	public Segment alternateStartSegment;
	public bool SpawnAlternateStartSegment;
	public int segmentsAhead = 5;
	public int segmentsBehind = 1;
	/// <summary>
	/// Places items on the newest segments as the run goes on (Random mode).
	/// </summary>
	public Spawner itemSpawner;
	public bool showSegmentDebugInfo;

	SegmentCategory currentPlayerCategory;
	SegmentNode root;
	SegmentNode current;
	bool generating;
	Transform player;
	Dictionary<Segment, SegmentCategory> categoryOf = new Dictionary<Segment, SegmentCategory>();
	Dictionary<Segment, int> indexOf = new Dictionary<Segment, int>();
	List<Segment> segmentsWithItem = new List<Segment>();

	public SegmentCategory[] SegmentCategories
	{
		get { return segmentCategories; }
		set { segmentCategories = value; }
	}

	public SegmentCategory CurrentPlayerCategory
	{
		get { return currentPlayerCategory; }
	}

	public Segment CurrentSegment
	{
		get { return current != null ? current.GetData() : null; }
	}

	Transform Player
	{
		get
		{
			if (player == null)
			{
				GameObject go = GameObject.FindWithTag("Player");
				if (go != null)
					player = go.transform;
			}
			return player;
		}
	}

	void Awake()
	{
		Instance = this;
	}

	void Start()
	{
		if (current == null)
			InitCategories();
	}

	/// <summary>
	/// Takes the current category; on a laid track, the segments ahead of the player are dropped,
	/// so that the generation lays the track on from these categories.
	/// </summary>
	public void InitCategories()
	{
		currentPlayerCategory = segmentCategories[CurrentCategoryIndex];
		if (current != null)
			KeepOnly(current, null);
	}

	/// <summary>
	/// Lays the start segment and the segments ahead of it; returns the player's start position.
	/// </summary>
	public Vector3 Init(GenerationModes mode, int index)
	{
		Reset();
		generationMode = mode;
		CurrentCategoryIndex = index;
		InitCategories();

		Segment start = SpawnAlternateStartSegment ? null : pagodaStartSegment;
		if (start == null)
		{
			start = ((GameObject)Instantiate(alternateStartSegment.gameObject, transform.position, transform.rotation)).GetComponent<Segment>();
			start.transform.parent = transform;
		}
		root = start.SegmentNode = new SegmentNode(start, null);
		categoryOf[start] = currentPlayerCategory;
		indexOf[start] = -1;
		SetCurrent(root);
		Extend(root, 0);
		return start.transform.position;
	}

	public void StartSegmentGeneration()
	{
		generating = true;
		if (itemSpawner != null && GameManager.Instance != null)
			itemSpawner.Init(GameManager.Instance.PlayerController.DistanceTravelled);
	}

	public void StopSegmentGeneration()
	{
		generating = false;
	}

	/// <summary>
	/// Destroys every laid segment. The category index is kept (the tutorial reads it after).
	/// </summary>
	public void Reset()
	{
		generating = false;
		if (root != null)
			Drop(root);
		root = current = null;
		categoryOf.Clear();
		indexOf.Clear();
		segmentsWithItem.Clear();
	}

	void Update()
	{
		if (!generating || current == null)
			return;
		UpdateCurrentSegment();
		Extend(current, 0);
		if (generationMode == GenerationModes.Random && itemSpawner != null && itemSpawner.ListOfItems != null && GameManager.Instance != null)
			itemSpawner.Update(GameManager.Instance.PlayerController.DistanceTravelled);
	}

	/// <summary>
	/// At the turn the player is on, keeps the branch of exit index and drops the others.
	/// </summary>
	public void ChoosePath(int index)
	{
		if (current == null)
			return;
		UpdateCurrentSegment();
		if (current.Children.Count > 1 && index < current.Children.Count)
			KeepOnly(current, current.Children[index]);
	}

	/// <summary>
	/// Places a copy of item on each newest segment (leaf) that has none yet; false if none got one.
	/// </summary>
	public bool GenerateItemsAtLeaves(InteractiveItem item)
	{
		List<SegmentNode> leaves = new List<SegmentNode>();
		if (root != null)
			CollectLeaves(root, leaves);
		bool placed = false;
		foreach (SegmentNode leaf in leaves)
		{
			Segment segment = leaf.GetData();
			if (segmentsWithItem.Contains(segment) || segment.NextSegmentPoints.Count == 0)
				continue;
			Vector3 position = segment.Pivot != null ? segment.Pivot.position : Vector3.Lerp(segment.transform.position, segment.NextSegmentPoints[0].position, 0.5f);
			GameObject go = (GameObject)Instantiate(item.gameObject, position + Vector3.up * item.itemHeight, segment.transform.rotation);
			go.transform.parent = segment.transform;
			segmentsWithItem.Add(segment);
			placed = true;
		}
		return placed;
	}

	// The power-up broadcasts near and at the end of the auto-run: the track's gaps blink, then stop.
	void TurboRunWarning()
	{
		BroadcastMessage("Blink", SendMessageOptions.DontRequireReceiver);
	}

	void TurboRunDeactivate()
	{
		BroadcastMessage("StopBlinking", SendMessageOptions.DontRequireReceiver);
	}

	void OnGUI()
	{
		if (showSegmentDebugInfo && CurrentSegment != null)
			GUI.Label(new Rect(0, 60, 400, 30), "Segment: " + CurrentSegment.name + " Category: " + currentPlayerCategory.Name);
	}

	/// <summary>
	/// The player is on a child segment once past its entry (the exit point it was laid at).
	/// </summary>
	void UpdateCurrentSegment()
	{
		if (Player == null)
			return;
		for (int i = 0; i < current.Children.Count; i++)
		{
			Transform entry = current.Children[i].GetData().transform;
			if (Vector3.Dot(player.position - entry.position, entry.forward) > 0)
			{
				SetCurrent(current.Children[i]);
				i = -1; // check the new segment's children too
			}
		}
	}

	void SetCurrent(SegmentNode next)
	{
		if (current != null)
			KeepOnly(current, next);
		current = next;
		SegmentNode keep = current;
		for (int i = 0; i < segmentsBehind && keep.Parent != null; i++)
			keep = keep.Parent;
		if (keep.Parent != null)
		{
			keep.Parent.Children.Remove(keep);
			Drop(keep.Parent);
			keep.Parent = null;
			root = keep;
		}
		currentPlayerCategory = categoryOf[current.GetData()];
		if (Player != null)
			player.SendMessage("UpdateSegmentInfo", current.GetData().transform.position, SendMessageOptions.DontRequireReceiver);
	}

	void KeepOnly(SegmentNode parent, SegmentNode child)
	{
		for (int i = parent.Children.Count - 1; i >= 0; i--)
		{
			if (parent.Children[i] != child)
			{
				Drop(parent.Children[i]);
				parent.Children.RemoveAt(i);
			}
		}
	}

	void Drop(SegmentNode node)
	{
		foreach (SegmentNode child in node.Children)
			Drop(child);
		Segment segment = node.GetData();
		if (segment != null && segment != pagodaStartSegment)
			Destroy(segment.gameObject);
	}

	void CollectLeaves(SegmentNode node, List<SegmentNode> leaves)
	{
		if (node.Children.Count == 0)
			leaves.Add(node);
		foreach (SegmentNode child in node.Children)
			CollectLeaves(child, leaves);
	}

	void Extend(SegmentNode node, int depth)
	{
		if (depth >= segmentsAhead)
			return;
		if (node.Children.Count == 0)
		{
			foreach (Transform point in node.GetData().NextSegmentPoints)
			{
				if (!LayNext(node, point))
					return;
			}
		}
		foreach (SegmentNode child in node.Children)
			Extend(child, depth + 1);
	}

	/// <summary>
	/// Lays the segment that follows node at point: the next one of the sequence, or a weighted
	/// random one of the current category (a RecurringSegment min to max times in a row).
	/// </summary>
	bool LayNext(SegmentNode node, Transform point)
	{
		SegmentCategory category = categoryOf[node.GetData()];
		int index = indexOf[node.GetData()] + 1;
		int count = 1;
		Segment prefab;
		if (generationMode == GenerationModes.Sequential)
		{
			int c = System.Array.IndexOf(segmentCategories, category);
			while (c >= 0 && c < segmentCategories.Length && index >= segmentCategories[c].Segments.Length)
			{
				c++;
				index = 0;
			}
			if (c < 0 || c >= segmentCategories.Length)
				return false;
			CurrentCategoryIndex = c;
			if (c > 0)
				SpawnAlternateStartSegment = true;
			category = segmentCategories[c];
			prefab = category.Segments[index];
		}
		else
		{
			category = segmentCategories[CurrentCategoryIndex];
			prefab = PickWeighted(category.Segments);
			if (prefab is RecurringSegment)
				count = Random.Range((prefab as RecurringSegment).min, (prefab as RecurringSegment).max + 1);
		}
		for (int i = 0; i < count && point != null; i++)
		{
			Segment segment = ((GameObject)Instantiate(prefab.gameObject, point.position, point.rotation)).GetComponent<Segment>();
			segment.transform.parent = transform;
			node = segment.SegmentNode = new SegmentNode(segment, node);
			categoryOf[segment] = category;
			indexOf[segment] = index;
			point = segment.NextSegmentPoints.Count > 0 ? segment.NextSegmentPoints[0] : null;
		}
		return true;
	}

	Segment PickWeighted(Segment[] segments)
	{
		int total = 0;
		foreach (Segment segment in segments)
			total += segment.SpawningWeight;
		if (total <= 0)
			return segments[Random.Range(0, segments.Length)];
		int roll = Random.Range(0, total);
		foreach (Segment segment in segments)
		{
			if (roll < segment.SpawningWeight)
				return segment;
			roll -= segment.SpawningWeight;
		}
		return segments[0];
	}
}
