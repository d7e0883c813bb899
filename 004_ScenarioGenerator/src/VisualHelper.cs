using System.Collections.Generic;
using System.Windows.Media;
using System.Windows;
using System.Linq;


//https://stackoverflow.com/questions/636383/how-can-i-find-wpf-controls-by-name-or-type


namespace ScenarioGenerator
{
    /// <summary>
    /// The search is depth-first, in child order. An element of the searched type is never
    /// descended into, so a match nested inside another element of that type is not reached. In the
    /// by-name search, a wrong-named element of the type is skipped together with its whole
    /// subtree. The single-child helpers return null when nothing qualifies. A blank name returns
    /// null before any search.
    /// </summary>
    public static class VisualHelper
    {
        /// <summary>
        /// Finds the <see cref="Visual"/> children of a <see cref="Visual"/> 
        /// </summary>
        /// <typeparam name="TChild">The type of the children to find</typeparam>
        /// <param name="parent">The parent <see cref="Visual"/> to look into</param>
        /// <returns>The first child of type <see cref="TChild"/> </returns>
        public static TChild FindVisualChild<TChild>(this Visual parent) where TChild : Visual
        {
            //list used to satisfy the reference
            List<TChild> list = new List<TChild>();
            //just call the extension method and return the first one
            return GetVisualChild<TChild>(parent, true, ref list);
        }

        /// <summary>
        /// Finds the <see cref="Visual"/> children of a <see cref="Visual"/> 
        /// </summary>
        /// <typeparam name="TChild">The type of the children to find</typeparam>
        /// <param name="parent">The parent <see cref="Visual"/> to look into</param>
        /// <returns>An <see cref="IEnumerable{T}"/> collection of children of type <see cref="TChild"/></returns>
        public static IEnumerable<TChild> FindVisualChilds<TChild>(this Visual parent) where TChild : Visual
        {
            //list to satisfy the reference
            List<TChild> list = new List<TChild>();
            //call the overload with getOnlyOneChild = false to get all children
            GetVisualChild<TChild>(parent, false, ref list);
            //return the list
            return list;
        }


        /// <summary>
        /// Finds a <see cref="Visual"/> child of a <see cref="Visual"/> having name = childname
        /// </summary>      
        /// <typeparam name="TChild">The type of the child to found</typeparam>
        /// <param name="parent">The parent <see cref="Visual"/> where to look in</param>
        /// <param name="name">The name of the child to look for</param>
        /// <returns>First <see cref="Visual"/> child of type <see cref="TChild"/> having name = childname if exists, null otherwise</returns>
        public static TChild FindVisualChildByName<TChild>(this Visual parent, string name) where TChild : Visual
        {
            //if an empty (and not null) name is passed
            if (string.IsNullOrWhiteSpace(name))
            {
                //then return immediatly
                return default(TChild);
            }
            //list has to be initialized anyway unnecessarily 
            else
            {
                //list used to satisfy the reference
                List<TChild> list = new List<TChild>();
                //call the complete overload, it returns as soon as it encounters a visual child of type TChild with its Name (FrameworkElement one) property = name, otherwise it returns null
                return GetVisualChild<TChild>(parent, true, ref list, true, name);
            }
        }


        /// <summary>
        /// Internal method to get the <see cref="Visual"/> child/children of a <see cref="Visual"/> 
        /// </summary>
        /// <typeparam name="TChild">The type of the children to find</typeparam>
        /// <param name="parent">The parent <see cref="Visual"/> to look into</param>        
        /// <param name="getOnlyOnechild">If True returns as soon as a child of type <see cref="TChild"/> is found, otherwise the collection of child/ren of type <see cref="TChild"/> </param>
        /// <param name="list">List of children of type <see cref="TChild"/> found</param>
        /// <param name="findByName">A value indicating whether or not to search for a child of type <see cref="TChild"/> and name = <see cref="childName" </param>
        /// <param name="childName">The name of the child of type <see cref="TChild"/> to look for</param>    
        /// <returns>As soon as a child of type <see cref="TChild"/> is found if <see cref="getOnlyOnechild"</returns>
        private static TChild GetVisualChild<TChild>(this Visual parent, bool getOnlyOnechild, ref List<TChild> list, bool findByName = false, string childName = "") where TChild : Visual
        {
            //value to return
            TChild child = null;         
            //we start iterating through the Visual tree assuming that at least the parent has visuals children
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                //get the i-th visual child of the parent visual
                var v = (Visual)VisualTreeHelper.GetChild(parent, i);
                //see if the visual child is castable to the searched type
                child = v as TChild;
                //if not
                if (child == null)
                {
                    //we search the visual tree of v recursively to the specified type
                    child = GetVisualChild<TChild>(v, getOnlyOnechild, ref list, findByName, childName);
                }
                //search for the null value must remain untouched, otherwise if we have found a child of type TChild
                if (child != null)
                {
                    //we have found a child of type TChild
                    if (getOnlyOnechild)
                    {
                        //the overload was called searching for only one child of type TChild
                        if (findByName)
                        {
                            //the overload was called also to search for a child of type TChild and matching a certain name
                            //get a framework element from the visual child found so far
                            var frameworkElement = child as FrameworkElement;
                            //check if the visual child found so far is actually a framework element, eventually it matches also the name
                            if (frameworkElement != null && frameworkElement.Name == childName)
                            {
                                //get out of the for cicle
                                break;
                            }
                            //the name does not match, keep looking
                            child = null;
                        }
                        else
                        {
                            //the overload was called searching for a child of type TChild but only one, get out of the for cicle
                            break;
                        }
                    }
                    //the overload was called expecting a list of children to be returned, due to pass by reference, the list is filled and returned
                    else
                    {
                        //add the child found so far to the list, unless the recursion has already added it
                        if (ReferenceEquals(v, child))
                            list.Add(child);
                    }
                }
            }

            //if nothing was found, null is returned
            return child;
        }

    }
}
