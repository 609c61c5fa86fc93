/*
 * Turns the folder listing returned by the sync service into a hierarchy of bindable nodes for a
 * WPF TreeView, with tri-state check boxes that mark which folders are synchronised and in which
 * direction. BuildTreeView creates one node per root item and gives each folder only a
 * single-branch placeholder chain of children; real children are loaded from the static
 * TreeChildNodes array when a node is first expanded. After building, the folders leading to
 * synced items are expanded and the synced folders are checked. Checking a node pushes the value
 * down to its children and re-evaluates every ancestor. GetAllCheckedItems later walks the tree
 * and returns one SyncItems entry for each topmost checked folder.
 */
using CloudSync;
using CloudSync.CloudSync_SyncAPI;
using CloudSyncBase;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows.Controls;

namespace CloudSync.Helpers
{
    /// <summary>
    /// Each instance is one folder node; property changes raise PropertyChanged so a bound TreeView
    /// refreshes its expander, selection and check box.
    /// </summary>
    public class TreeViewModel : INotifyPropertyChanged
    {
        #region Fields
        /// <summary>
        /// Indexed directly by sync direction in SetCheckboxStateOnBuild, SetCheckedItems and
        /// SetSelectedNode, so a direction outside 0 to 3 makes the lookup throw; new nodes use
        /// entries 3 and 0.
        /// </summary>
        public static string[] FolderImageList = new string[] { "../Resources/Images/folder.png",
                                                                "../Resources/Images/folder.png",
                                                                "../Resources/Images/folder.png",
                                                                "../Resources/Images/folder.png" };
        /// <summary>
        /// Backing fields for IsExpanded and IsSelected; both start false.
        /// </summary>
        bool expanded,
             selected;
        #endregion

        #region Constructor
        /// <summary>
        /// Link to the containing node, set when a node is added as a child and again by
        /// Initialize; it stays null for root nodes, which is where upward check-state propagation
        /// stops.
        /// </summary>
        public TreeViewModel _parent;
        /// <summary>
        /// Null stands for the indeterminate state shown when children disagree; nodes start
        /// unchecked.
        /// </summary>
        private bool? _isChecked = false;
        /// <summary>
        /// Private, so nodes come only from the static builders below; every node starts with an
        /// empty child list, and the builders pass -1 as sync direction to mean no direction set
        /// yet.
        /// </summary>
        TreeViewModel(string name, string folderIcon, short syncWay, string folderPath, string folderImageTrigger, int folderid, short idisableDelete, string sPermissionFlag)
        {
            //Setting values in TreeView variables used to populate the tree
            Name = name;
            FolderImage = folderIcon;
            FolderImageAlter = folderImageTrigger;
            SyncDirection = syncWay;
            FolderPath = folderPath;
            FolderId = folderid;
            DisableDelete = idisableDelete;
            Children = new List<TreeViewModel>();
            PermissionFlag = sPermissionFlag;
        }

        /// <summary>
        /// Walks the subtree depth-first and points each child's _parent at its container, so
        /// VerifyCheckedState can later climb from any node to the root.
        /// </summary>
        void Initialize()
        {
            foreach (TreeViewModel child in Children)
            {
                child._parent = this;
                child.Initialize();
            }
        }
        #endregion

        #region Properties
        //Treeview Node properties
        public string Name { get; private set; }
        public string FolderImage { get; private set; }
        /// <summary>
        /// Shared by every node: AddChildItems reads TreeChildNodes when a node is expanded, so it
        /// must hold the full child listing before any expansion, and BuildTreeView does not assign
        /// it. If it is null, the query in GetSubFolderList fails, the error is logged and the
        /// expanded node ends up with no children.
        /// </summary>
        public static ChildItems[] TreeChildNodes { get; set; }
        public static SyncItems[] TreeSyncNodes { get; set; }
        public int FolderId { get; private set; }
        public string FolderImageAlter { get; private set; }
        public string FolderPath { get; private set; }
        public short SyncDirection { get; private set; }
        public short DisableDelete { get; private set; }
        public List<TreeViewModel> Children { get; private set; }
        public string PermissionFlag { get; private set; }
        /// <summary>
        /// HasMoreChild marks a folder that has subfolders in the listing; isChildIncluded records
        /// that its real children have been loaded, so expansion loads them at most once.
        /// </summary>
        public bool HasMoreChild { get; set; }
        public bool isChildIncluded { get; set; }
        public bool IsExpanded
        {
            get { return expanded; }
            set
            {
        		if (value != expanded)
                {
					expanded = value;
					NotifyPropertyChanged("IsExpanded");
					// The first expansion of a folder with subfolders swaps the placeholder
					// children for the real ones; collapsing and expanding again does not reload.
					if ((HasMoreChild) && value && !isChildIncluded)
					{
						AddChildItems(this);
					}
                }
            }
        }

        public bool IsSelected
        {
            get { return selected; }
            set
            {
                if (value != selected)
                {
                    selected = value;
                    NotifyPropertyChanged("IsSelected");
                }
            }
        }

        /// <summary>
        /// tModel is always the node itself here, so FolderPath and tModel.FolderPath are the same
        /// path.
        /// </summary>
        private void AddChildItems(TreeViewModel tModel)
        {
            // The placeholder chain built by ProcessCurrentDirectory or CheckNodeHasChildren is
            // discarded before the real children are added.
            tModel.Children.Clear();
            isChildIncluded = true;

            // The level is the number of backslash-separated pieces minus two: for a path like
            // \A\B\ the split gives "", A, B, "" so the level is 2, and only listing entries at
            // that level under the path become children.
            AddChildrenOnDemand(FolderPath, tModel, tModel.FolderPath.Split('\\').Length - 2, TreeChildNodes, TreeSyncNodes);
        }

        /// <summary>
        /// A folder with unloaded subfolders still has its placeholder child, so it is not a leaf
        /// and the TreeView shows an expander.
        /// </summary>
        public bool IsLeaf { get { return !Children.Any(); } }

        /// <summary>
        /// A value set from the UI propagates both down to the children and up to the ancestors.
        /// </summary>
        public bool? IsChecked
        {
            get { return _isChecked; }
            set { SetIsChecked(value, true, true); }
        }

        #endregion

        #region Public Methods
        /// <summary>
        /// Returns early when nothing changes, which is what stops the recursion. Children are
        /// updated with updateParent false so they do not each re-verify this node while it is
        /// still changing, and the upward call passes updateChildren false so a parent never
        /// overwrites its other children. The event fires after the whole subtree has been updated.
        /// </summary>
        private void SetIsChecked(bool? value, bool updateChildren, bool updateParent)
        {
            if (value == _isChecked)
                return;

            _isChecked = value;

            // An indeterminate value is not pushed down, since it only summarises the children.
            if (updateChildren && _isChecked.HasValue)
                this.Children.ForEach(c => c.SetIsChecked(_isChecked, true, false));

            if (updateParent && _parent != null)
                _parent.VerifyCheckedState();

            NotifyPropertyChanged("IsChecked");
        }

        /// <summary>
        /// Recomputes this node's state from its children: it becomes their common IsChecked value,
        /// or null when any two differ. It is also forced to null when the children's sync
        /// directions differ, with -1 treated as unset. For example, children with directions 1 and
        /// 1 under a parent with direction 2 leave the parent indeterminate even if both children
        /// are checked.
        /// </summary>
        private void VerifyCheckedState()
        {
            /// <summary>
            /// Validate check box state for parent node
            /// </summary>
            bool? state = null;
            bool isChangedSyncDirection = false;
            TreeViewModel node = null;
            for (int i = 0; i < this.Children.Count; ++i)
            {
                if (!isChangedSyncDirection)
                {
                    if (i + 1 < this.Children.Count)
                    {
                        // Adjacent children are compared in order; a -1 in the earlier child is
                        // passed over, but a -1 following a set direction still counts as a
                        // difference.
                        if ((this.Children[i + 1].SyncDirection == this.Children[i].SyncDirection)
                            || this.Children[i].SyncDirection == -1)
                        {
                        }
                        else
                        {
                            isChangedSyncDirection = true;
                            break;
                        }
                    }
                    else
                    {
                        // For the last child the comparison is with its parent, which is this
                        // node; it is reached only if no earlier pair differed.
                        node = (this.Children[i])._parent;
                        if (node != null && (node.SyncDirection != this.Children[i].SyncDirection)
                            && (this.Children[i].SyncDirection != -1)
                            && (node.SyncDirection != -1))
                        {
                            isChangedSyncDirection = true;
                            break;
                        }
                    }
                }

                // Stops at the first mismatch; with a single child the parent simply takes that
                // child's value.
                bool? current = this.Children[i].IsChecked;
                if (i == 0)
                    state = current;
                else if (state != current)
                {
                    state = null;
                    break;
                }
            }

            if (isChangedSyncDirection)
            {
                state = null;
            }

            // updateParent true makes the re-evaluation continue up to the root, while
            // updateChildren false leaves the children as they are.
            SetIsChecked(state, false, true);
        }
        
        /// <summary>
        /// Skips the call when no handler is attached, since invoking a null event delegate throws.
        /// </summary>
        void NotifyPropertyChanged(string info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        #endregion
        
        #region To plot TreeView
        /// <summary>
        /// Builds the root nodes, expands the folders that lead to synced items, then checks the
        /// synced folders. Checking comes after expansion because expanding clears and rebuilds a
        /// node's children, so sync settings applied to the old child nodes would be lost. Any
        /// exception stops the loop and is logged with the last display name, and the nodes built
        /// so far are returned.
        /// </summary>
        public static List<TreeViewModel> BuildTreeView(GetAllSyncItemsResult GetTreeSyncResult)
        {
            List<TreeViewModel> objTreeView = new List<TreeViewModel>();
            int iLevelId = 0;
            string sNodeDisplayName = string.Empty;
            string sLoggedinUserName = string.Empty;

            try
            {
                foreach (RootItems item in GetTreeSyncResult.RootLevelItems)
                {
                    sLoggedinUserName = Utils.Instance.UsernameFromPath(item.SharedDirectory, Utils.msUserName);
                    // A path that splits into three pieces, such as \A\, is a top-level share and
                    // shows just the user name; deeper shares append an underscore and the
                    // folder's own name.
                    if (item.SharedDirectory.Split('\\').Length == 3)
                    {
                        sNodeDisplayName = sLoggedinUserName;
                    }
                    else
                    {
                        sNodeDisplayName = sLoggedinUserName + "_" + UtilsBase.GetItemName(item.SharedDirectory);
                    }

                    // Root nodes start unchecked with direction -1 and delete flag 0; their check
                    // state is set later by SetCheckboxStateOnBuild.
                    TreeViewModel ChildNode = new TreeViewModel(sNodeDisplayName,//Folder Display Name
                                                                 FolderImageList[3],
                                                                 -1,
                                                                 item.SharedDirectory,//Folder Path
                                                                 FolderImageList[0],
                                                                 item.FolderId, 0, item.PermissionFlag); //Folder Id


                    // Same level rule as in AddChildItems: \A\ gives 1.
                    iLevelId = item.SharedDirectory.Split('\\').Length - 2;
                    ProcessCurrentDirectory(item.SharedDirectory, ChildNode, iLevelId, GetTreeSyncResult.ChildLevelItems, GetTreeSyncResult.SyncItems);

                    objTreeView.Add(ChildNode);
                    // Runs after the subtree exists, so every node below this root gets its
                    // _parent set.
                    ChildNode.Initialize();
                }

                // Expanding here loads the real children of each folder on the way to a synced
                // item.
                ExpandSyncedItems(objTreeView, GetTreeSyncResult.SyncItems);
                SetCheckboxStateOnBuild(objTreeView, GetTreeSyncResult.SyncItems);
            }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.ERROR, (MethodInfo.GetCurrentMethod().Name), string.Format(DefineString.m00055, sNodeDisplayName), ex);
            }

            return objTreeView;
        }

        /// <summary>
        /// Builds only a single branch: it takes the first subfolder at the given level, adds it,
        /// and recurses into it with the next level, marking each parent HasMoreChild. The result
        /// is a placeholder that gives each folder an expander until expansion replaces it.
        /// </summary>
        public static void ProcessCurrentDirectory(string sPath, TreeViewModel tv, int iLevelId, ChildItems[] objChildItemList, SyncItems[] objSyncItems)
        {
            try
            {
                IEnumerable<ChildItems> subFolderList = GetSubFolderList(objChildItemList, sPath, iLevelId);

                // GetSubFolderList returns null when its query could not be built and an empty
                // sequence when there are no subfolders; either way the branch ends here.
                if (subFolderList == null)
                {
                    return;
                }

                if (subFolderList.Count() == 0)
                {
                    return;
                }

                // First takes the earliest match in listing order; the rest are loaded on
                // expansion.
                ChildItems item = subFolderList.First();
                string sFolderPath = item.Path;

                tv.HasMoreChild = true;

                TreeViewModel ChildNode = new TreeViewModel(item.Name,//Folder Display Name
                                                     FolderImageList[3],
                                                     -1,
                                                     sFolderPath,//Folder Path  
                                                     FolderImageList[0],
                                                     item.FolderId, 0, item.PermissionFlag);//Folder Id 

                tv.Children.Add(ChildNode);
                ChildNode._parent = tv;
                // The child's own level plus one is the level at which its subfolders are looked
                // up.
                iLevelId = item.Level + 1;

                ProcessCurrentDirectory(sFolderPath, ChildNode, iLevelId, objChildItemList, objSyncItems);
            }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.ERROR, (MethodInfo.GetCurrentMethod().Name), string.Format(DefineString.m00055, sPath), ex);
            }
        }
        #endregion

        #region Tree View On Demand

        /// <summary>
        /// Loads every subfolder at the given level under sPath. Each new child gets its own
        /// placeholder chain from CheckNodeHasChildren before it is attached, then copies the
        /// parent's check state.
        /// </summary>
        public static void AddChildrenOnDemand(string sPath, TreeViewModel tv, int iLevelId, ChildItems[] objChildItemList, SyncItems[] objSyncItems)
        {
            try
            {
                string sFolderPath = string.Empty;
                foreach (ChildItems item in GetSubFolderList(objChildItemList, sPath, iLevelId))
                {
                    sFolderPath = item.Path;

                    TreeViewModel ChildNode = new TreeViewModel(item.Name,//Folder Display Name
                                                                    FolderImageList[3],
                                                                    -1,
                                                                    sFolderPath,//Folder Path    
                                                                    FolderImageList[0],
                                                                    item.FolderId, 0, item.PermissionFlag);//Folder Id 

                    // Done before the child is attached, so the placeholders exist when the check
                    // state is copied below.
                    CheckNodeHasChildren(ChildNode, sFolderPath, item.Level + 1, objChildItemList);
                    tv.Children.Add(ChildNode);
                    ChildNode._parent = tv;
                    // Goes through the IsChecked setter, so a checked parent checks the new child
                    // and its placeholders, and the parent is then re-verified from its current
                    // children.
                    ChildNode.IsChecked = tv.IsChecked;
                    iLevelId = item.Level + 1;
                }
            }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.ERROR, (MethodInfo.GetCurrentMethod().Name), string.Format(DefineString.m00055, sPath), ex);
            }
        }

        /// <summary>
        /// Same single-branch placeholder build as ProcessCurrentDirectory, but the level is simply
        /// incremented by one at each step instead of being read from the found item.
        /// </summary>
        public static void CheckNodeHasChildren(TreeViewModel tvCurrentNode, string sPath, int iLevelId, ChildItems[] objChildItemList)
        {
            try
            {
                IEnumerable<ChildItems> subFolderList = GetSubFolderList(objChildItemList, sPath, iLevelId);

                // Count enumerates the deferred query, so a listing entry with a null Path throws
                // here and is caught below.
                if (subFolderList.Count() > 0)
                {
                    tvCurrentNode.HasMoreChild = true;
                    ChildItems item = subFolderList.First();

                    TreeViewModel ChildNode = new TreeViewModel(item.Name,//Folder Display Name
                                                                 FolderImageList[3],
                                                                 -1,
                                                                 item.Path,//Folder Path    
                                                                 FolderImageList[0],
                                                                 item.FolderId, 0, item.PermissionFlag);//Folder Id 

                    tvCurrentNode.Children.Add(ChildNode);
                    ChildNode._parent = tvCurrentNode;

                    CheckNodeHasChildren(ChildNode, ChildNode.FolderPath, iLevelId + 1, objChildItemList);
                }
            }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.ERROR, (MethodInfo.GetCurrentMethod().Name), string.Format(DefineString.m00055, sPath), ex);
            }
        }

        /// <summary>
        /// Returns entries whose Path starts with sPath, ignoring case, and whose Level equals
        /// iLevelId. The query is deferred and runs each time the result is enumerated, so errors
        /// in the filter surface in the caller; the try here only catches a null listing, after
        /// which null is returned.
        /// </summary>
        public static IEnumerable<ChildItems> GetSubFolderList(ChildItems[] objChildItemList, string sPath, int iLevelId)
        {
            IEnumerable<ChildItems> subFolders = null;
            try
            {
                subFolders = (from childItem in objChildItemList
                              where childItem.Path.StartsWith(sPath, StringComparison.OrdinalIgnoreCase)
                               && childItem.Level == iLevelId
                              select childItem);
            }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.ERROR, (MethodInfo.GetCurrentMethod().Name), DefineString.m00056, ex);
            }

            return subFolders;
        }

        /// <summary>
        /// For each root, every sync item whose path equals the root's path exactly, ignoring case,
        /// checks the root and applies its direction and delete flag; SetCheckedItems then does the
        /// same for all descendants.
        /// </summary>
        public static void SetCheckboxStateOnBuild(List<TreeViewModel> treeView, SyncItems[] objSyncItems)
        {
            try
            {
                foreach (TreeViewModel tModel in treeView)
                {
                    foreach (SyncItems objSyncItem in objSyncItems.Where(objSyncItem => objSyncItem.Path.Equals(tModel.FolderPath, StringComparison.OrdinalIgnoreCase)))
                    {
                        // Checking a root pushes true to all its current children.
                        tModel.IsChecked = true;
                        tModel.FolderImage = FolderImageList[3];
                        // Throws when the sync direction is not 0 to 3, which ends marking for all
                        // remaining roots.
                        tModel.FolderImageAlter = FolderImageList[objSyncItem.SyncDirection];
                        tModel.SyncDirection = objSyncItem.SyncDirection;
                        tModel.DisableDelete = objSyncItem.DisableDelete;
                    }
                    SetCheckedItems(tModel, objSyncItems);
                }
            }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.ERROR, (MethodInfo.GetCurrentMethod().Name), DefineString.m00061, ex);
            }
        }

        /// <summary>
        /// Depth-first walk that applies the same matching as SetCheckboxStateOnBuild to each
        /// child, then recurses into it.
        /// </summary>
        public static void SetCheckedItems(TreeViewModel tModel, SyncItems[] objSyncItems)
        {
            try
            {
                foreach (TreeViewModel child in tModel.Children)
                {
                    foreach (SyncItems objSyncItem in objSyncItems.Where(objSyncItem => objSyncItem.Path.Equals(child.FolderPath, StringComparison.OrdinalIgnoreCase)))
                    {
                        // IsChecked is set before SyncDirection, so the parent's re-evaluation
                        // triggered here still sees the child's previous direction.
                        child.IsChecked = true;
                        child.FolderImage = FolderImageList[3];
                        child.FolderImageAlter = FolderImageList[objSyncItem.SyncDirection];
                        child.SyncDirection = objSyncItem.SyncDirection;
                        child.DisableDelete = objSyncItem.DisableDelete;
                    }
                    SetCheckedItems(child, objSyncItems);
                }
            }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.ERROR, (MethodInfo.GetCurrentMethod().Name), DefineString.m00061, ex);
            }
        }

        /// <summary>
        /// With no sync items, only the first root is expanded. Otherwise each sync item is matched
        /// against every root whose path is a prefix of it, and the folders on the way to it are
        /// expanded.
        /// </summary>
        private static void ExpandSyncedItems(List<TreeViewModel> treeView, SyncItems[] objSyncItems)
        {
            try
            {
                //if there are no sync nodes, the first node should be expanded
                if ((objSyncItems.Length == 0)
                    && (treeView.Count > 0))
                {
                    treeView[0].IsExpanded = true;
                }

                foreach (SyncItems objSyncItem in objSyncItems)
                {
                    foreach (TreeViewModel tModel in treeView)
                    {
                        if (objSyncItem.Path.StartsWith(tModel.FolderPath, StringComparison.OrdinalIgnoreCase))
                        {
                            SetExpandForPath(tModel, objSyncItem.Path);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.ERROR, (MethodInfo.GetCurrentMethod().Name), DefineString.m00061, ex);
            }
        }

        /// <summary>
        /// Expands tModel if its path equals one of the ancestor prefixes of sItemPath, then
        /// repeats for its children. For \A\B\C\ the split gives "", A, B, C, "" and the loop stops
        /// before the last two pieces, so the prefixes are \A\ and \A\B\: the item's ancestors are
        /// expanded but the item itself is not.
        /// </summary>
        private static void SetExpandForPath(TreeViewModel tModel, string sItemPath)
        {
            try
            {
                string sFolderPath = "\\";
                string[] splitPath = sItemPath.Split('\\');

                for (int iCounter = 0; iCounter < splitPath.Length - 2; iCounter++)
                {
                    if (splitPath[iCounter] != string.Empty)
                    {
                        sFolderPath = sFolderPath + splitPath[iCounter] + "\\";

                        if (tModel.FolderPath.Equals(sFolderPath, StringComparison.OrdinalIgnoreCase))
                        {
                            // Expanding may replace Children through AddChildItems, so the loop
                            // below walks the freshly loaded children.
                            if (!tModel.IsExpanded)
                            {
                                tModel.IsExpanded = true;
                            }

                            // Nodes that match no prefix are left as they are, and their subtrees
                            // are not visited.
                            foreach (TreeViewModel node in tModel.Children)
                            {
                                SetExpandForPath(node, sItemPath);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.ERROR, (MethodInfo.GetCurrentMethod().Name), DefineString.m00061, ex);
            }
        }

        #endregion

        #region To Add and Remove Folder into Users Folder List HashTable

        /// <summary>
        /// Collects the topmost checked folders: a checked root yields one entry and its subtree is
        /// skipped, while an unchecked or indeterminate root is searched through
        /// ProcessTreeViewNode.
        /// </summary>
        public static List<SyncItems> GetAllCheckedItems(List<TreeViewModel> TreeNodes)
        {
            List<SyncItems> objSyncFolderList = new List<SyncItems>();

            try
            {
                SyncItems objRootFolderItem = null;
                foreach (TreeViewModel tModel in TreeNodes)
                {
                    if ((tModel.IsChecked ?? false))
                    {
                        objRootFolderItem = new SyncItems();
                        // A node that never received a direction is sent as direction 0 and keeps
                        // the default DisableDelete.
                        if (tModel.SyncDirection == -1)
                        {
                            objRootFolderItem.SyncDirection = 0;
                        }
                        else
                        {
                            objRootFolderItem.SyncDirection = tModel.SyncDirection;
                            objRootFolderItem.DisableDelete = tModel.DisableDelete;
                        }
                        objRootFolderItem.FolderId = tModel.FolderId;
                        objRootFolderItem.RootDisplayName = GetRootDisplayName(tModel.FolderPath);
                        objSyncFolderList.Add(objRootFolderItem);
                    }
                    else
                    {
                        ProcessTreeViewNode(tModel, objSyncFolderList);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.ERROR, (MethodInfo.GetCurrentMethod().Name), DefineString.m00062, ex);
            }

            return objSyncFolderList;
        }

        /// <summary>
        /// Finds a configured sync folder whose server path is an ancestor or a descendant of the
        /// node path, ignoring case, and returns its local path, or an empty string if none
        /// matches. Sorting server paths in descending order puts a longer path ahead of its own
        /// prefix, so among nested ancestors the closest one wins.
        /// </summary>
        private static string GetRootDisplayName(string sNodePath)
        {
            var objSyncFolder = (from SyncFolder syncFolder in Utils.Instance.UserSyncFolderList.PathList
                                 where sNodePath.StartsWith(syncFolder.ServerPath, StringComparison.OrdinalIgnoreCase)
                                        || syncFolder.ServerPath.StartsWith(sNodePath, StringComparison.OrdinalIgnoreCase)
                                 orderby syncFolder.ServerPath descending
                                 select syncFolder).FirstOrDefault();

            if (objSyncFolder == null)
            {
                return string.Empty;
            }
            else
            {
                return objSyncFolder.LocalPath;
            }
        }

        /// <summary>
        /// Process current treeview nodes to add in list
        /// </summary>
        /// <param name="node">Current tree node object</param>
        /// <param name="objSyncFolderList">SyncItems object</param>
        private static void ProcessTreeViewNode(TreeViewModel node, List<SyncItems> objSyncFolderList)
        {
            try
            {
                SyncItems objFolderSyncItem = null;
                foreach (TreeViewModel tModel in node.Children)
                {
                    // Null, the indeterminate state, counts as unchecked, so the search continues
                    // below such a node.
                    if ((tModel.IsChecked ?? false) == true)
                    {
                        objFolderSyncItem = new SyncItems();
                        if (tModel.SyncDirection == -1)
                        {
                            objFolderSyncItem.SyncDirection = 0;
                        }
                        else
                        {
                            objFolderSyncItem.SyncDirection = tModel.SyncDirection;
                            objFolderSyncItem.DisableDelete = tModel.DisableDelete;
                        }
                        objFolderSyncItem.FolderId = tModel.FolderId;
                        objFolderSyncItem.RootDisplayName = GetRootDisplayName(tModel.FolderPath);
                        objSyncFolderList.Add(objFolderSyncItem);
                    }
                    else
                    {
                        ProcessTreeViewNode(tModel, objSyncFolderList);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Log(LoggingLevel.ERROR, (MethodInfo.GetCurrentMethod().Name), DefineString.m00062, ex);
            }
        }
        #endregion

        /// <summary>
        /// Applies a chosen sync direction and delete flag to one node and checks it. The direction
        /// must be 0 to 3 to index FolderImageList, and an exception here is not caught. Because
        /// SyncDirection is set before IsChecked, the parent's re-evaluation sees the new
        /// direction.
        /// </summary>
        public static void SetSelectedNode(TreeViewModel tNode, short syncdirection, short iDisableDelete, List<TreeViewModel> TreeNodes)
        {
            tNode.FolderImage = FolderImageList[3];
            tNode.FolderImageAlter = FolderImageList[syncdirection];
            tNode.SyncDirection = syncdirection;
            tNode.DisableDelete = iDisableDelete;
            // Checking pushes true into all loaded children and re-verifies every ancestor up to
            // the root.
            tNode.IsChecked = true;
        }
    }
}
