// Stand-in for the tree view package: items appended from an inactive template, expand and collapse, custom events, blank sprites.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SuperTreeView
{
    public enum CustomEvent
    {
        ItemClicked,
    }

    public class TreeView : MonoBehaviour
    {
        /// <summary>
        /// The item template, inactive, holding a TreeViewItem.
        /// </summary>
        public GameObject itemPrefab;

        public Action<TreeViewItem, CustomEvent, object> OnItemCustomEvent;

        readonly List<TreeViewItem> items = new List<TreeViewItem>();

        public TreeViewItem AppendItem()
        {
            TreeViewItem item = MakeItem(transform);
            items.Add(item);
            item.gameObject.SetActive(true);
            return item;
        }

        internal TreeViewItem MakeItem(Transform parent)
        {
            TreeViewItem item = Instantiate(itemPrefab, parent).GetComponent<TreeViewItem>();
            item.ParentTreeView = this;
            return item;
        }

        public void CollapseAllItem(bool animate)
        {
            foreach (var item in items)
            {
                item.Collapse();
            }
        }
    }

    public class TreeViewItem : MonoBehaviour
    {
        public TreeView ParentTreeView;

        public bool IsExpand { get; private set; }

        readonly List<TreeViewItem> children = new List<TreeViewItem>();

        /// <summary>
        /// A child item sits under its parent and shows only while the parent is expanded.
        /// </summary>
        public TreeViewItem AppendChildItem()
        {
            TreeViewItem item = ParentTreeView.MakeItem(transform);
            children.Add(item);
            item.gameObject.SetActive(IsExpand);
            return item;
        }

        public void DoExpandOrCollapse()
        {
            if (IsExpand)
            {
                Collapse();
                return;
            }
            IsExpand = true;
            foreach (var child in children)
            {
                child.gameObject.SetActive(true);
            }
        }

        internal void Collapse()
        {
            IsExpand = false;
            foreach (var child in children)
            {
                child.Collapse();
                child.gameObject.SetActive(false);
            }
        }

        public void RaiseCustomEvent(CustomEvent customEvent, object param)
        {
            if (ParentTreeView.OnItemCustomEvent != null)
            {
                ParentTreeView.OnItemCustomEvent(this, customEvent, param);
            }
        }
    }

    public class ResManager
    {
        public static readonly ResManager Instance = new ResManager();

        public Sprite GetSpriteByName(string name)
        {
            Sprite sprite = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero);
            sprite.name = name;
            return sprite;
        }
    }
}
