/*
 * Root node of a star map tree that owns its member nodes and lays out members and their
 * categories in a fan around their parent. Clicking it toggles each member open or closed, while
 * its own Open and Close do nothing. Layout needs every involved node to have a StarObject under a
 * Canvas, since the spacing scales with that canvas.
 */
using System.Collections.Generic;
using UnityEngine;

public class StarMapGroupNode : StarMapNodeBase
{
    public List<StarMapMemberNode> MemberNodes = new List<StarMapMemberNode>();

    public override void Initialise()
    {
        base.Initialise();
        Button.onClick.AddListener(OnClick);
    }

    public override void Close()
    {
    }

    protected override void OnClick()
    {
        // Each member is toggled on its own active state, so members in mixed states each flip
        // individually.
        foreach (StarMapMemberNode member in MemberNodes)
        {
            if(member.StarObject.activeSelf)
            {
                member.Close();
            }
            else
            {
                member.Open();
            }
        }
    }

    public override void Open()
    {
    }

    public void SetMembersPositionAndRotation()
    {
        List<StarMapNodeBase> members = new List<StarMapNodeBase>();

        foreach (StarMapMemberNode member in MemberNodes)
        {
            members.Add(member);
        }

        SetChildrenPositionAndRotation(this, members);
    }

    /// <summary>
    /// Fans children around the parent's up direction. The step is 180 / count, and child i is
    /// rotated by step × i, negated for even i, starting from the previous child's direction, so
    /// placements alternate sides. With three children (step 60) the directions are 0°, +60°, then
    /// +60 − 120 = −60°. With four (step 45) they are 0°, +45°, −45°, +90°. Every child sits 0.75 ×
    /// parent Size × canvas scale from the parent.
    /// </summary>
    public void SetChildrenPositionAndRotation(StarMapNodeBase parent, List<StarMapNodeBase> children)
    {
        Vector3 scale = parent.StarObject.GetComponentInParent<Canvas>().transform.localScale;
        // With no children the float division gives infinity, but the loop never runs.
        float angleBetweenMembers = 180f / children.Count;
        Vector3 memberDirection = parent.RotationTransform.up;

        for (int i = 0; i < children.Count; i++)
        {
            float angle = angleBetweenMembers * i;

            if (i % 2 == 0)
            {
                angle *= -1;
            }

            StarMapNodeBase child = children[i];

            Vector3 childDirection = memberDirection;
            childDirection = Quaternion.AngleAxis(angle, Vector3.forward) * childDirection;

            float lengthBetweenChild = parent.Size * 0.75f * scale.x;

            child.SetPosition(parent.Position + childDirection * lengthBetweenChild);

            // Vector3.Angle is unsigned, so the sign is restored with the same even-index rule,
            // and the child's z rotation equals its signed offset from the parent's up.
            float angleBetweenParent = Vector3.Angle(parent.RotationTransform.up, childDirection);

            if (i % 2 == 0)
            {
                angleBetweenParent *= -1;
            }

            child.SetRotation(Quaternion.Euler(new Vector3(0f, 0f, angleBetweenParent)));

            memberDirection = childDirection;
        }
    }

    /// <summary>
    /// Fans each member's categories around that member, so the members must be placed first.
    /// </summary>
    public void SetMembersCategoriesPositionAndRotation()
    {
        foreach(StarMapMemberNode member in MemberNodes)
        {
            List<StarMapNodeBase> categories = new List<StarMapNodeBase>();

            foreach(StarMapCategoryNode category in member.CategoryNodes)
            {
                categories.Add(category);
            }

            SetChildrenPositionAndRotation(member, categories);
        }
    }
}
