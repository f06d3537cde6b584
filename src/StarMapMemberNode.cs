using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A member of a star map group (a princess): hidden until its group opens it; a tap opens or
/// closes its categories.
/// </summary>
public class StarMapMemberNode : StarMapNodeBase
{
    public List<StarMapCategoryNode> CategoryNodes = new List<StarMapCategoryNode>();

    public override void Initialise()
    {
        base.Initialise();
        Enable(false);
        Button.onClick.AddListener(OnClick);
    }

    protected override void OnClick()
    {
        foreach (StarMapCategoryNode category in CategoryNodes)
        {
            if (category.StarObject.activeSelf)
            {
                category.Close();
            }
            else
            {
                category.Open();
            }
        }
    }

    public override void Open()
    {
        Enable(true);
    }

    public override void Close()
    {
        foreach (StarMapCategoryNode category in CategoryNodes)
        {
            if (category.StarObject.activeSelf)
            {
                category.Close();
            }
        }

        Enable(false);
    }
}
