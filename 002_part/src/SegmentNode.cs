using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A node of the tree of laid segments: its segment, the node it follows and the nodes that
/// follow it (one per exit of the segment).
/// </summary>
public class SegmentNode
{
	public SegmentNode Parent;
	public List<SegmentNode> Children = new List<SegmentNode>();
	private Segment data;

	/// <summary>
	/// A node for data; with a parent, the node is added to the parent's children.
	/// </summary>
	public SegmentNode(Segment data, SegmentNode parent)
	{
		this.data = data;
		if (parent != null)
		{
			parent.AddChild(this);
		}
	}

	public Segment GetData()
	{
		return data;
	}

	public SegmentNode AddChild(SegmentNode child)
	{
		if (!Children.Contains(child))
		{
			Children.Add(child);
		}
		child.Parent = this;
		return child;
	}
}
