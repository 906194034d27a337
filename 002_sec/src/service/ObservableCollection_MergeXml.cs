/*
 * Reconciles an observable collection with a sequence of XML elements by key. A matching item is
 * updated in place, and an unmatched element creates and appends a new item. Items whose key
 * appeared in no element are removed afterwards.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Xml.Linq;

namespace sec.service
{
  public static class ObservableCollection_MergeXml
  {
    public static void MergeXml<T>(this ObservableCollection<T> self,
      Func<T, string> collectionKey,
      IEnumerable<XElement> elements,
      Func<XElement, string> elementKey,
      Action<T, XElement> readXml)
      where T: INotifyPropertyChanged, new()
    {
      var updated = new HashSet<string>();

      foreach (var el in elements)
      {
        var key = elementKey(el);
        updated.Add(key);
        var item = self.FirstOrDefault(x => collectionKey(x) == key);
        if (item != null)
        {
          readXml(item, el);
        }
        else
        {
          item = new T();
          readXml(item, el);
          self.Add(item);
        }
      }

      // Snapshots the stale items with ToList, since removing items while enumerating the
      // collection itself would throw.
      foreach (var item in self.Where(x => !updated.Contains(collectionKey(x))).ToList())
        self.Remove(item);
    }
  }
}
