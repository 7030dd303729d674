/*
 * Holds an ordered route of points, each tagged with a face number, and saves or loads it as XML.
 * Serialize writes a TypeOfSafetyBody element followed by a RouteItems section, where each item
 * has a Face number and Point X, Y and Z children. Deserialize reads the same layout through
 * ParseCoordinate and returns the stored type text. Enumeration uses the nested Enumerator, which
 * steps through the route by index.
 */
using System;
using System.Collections;
using System.Globalization;
using Zenlelio.WELVIREL.Math;

namespace Zenlelio.WELVIREL.DriveWay
{
  /// <summary>
  /// The face is kept as a plain int number, not a Face reference; only the point can be replaced
  /// after construction.
  /// </summary>
  public class RouteItem
  {
    private Vertex _Point;
    private int _Face;
    public RouteItem(Vertex point, int face)
    {
      _Point = point;
      _Face = face;
    }
    public Vertex Point
    {
      get { return _Point; }
      set { _Point = value; }
    }
    public int Face
    {
      get { return _Face; }
    }

  }
  public class Route : IEnumerable
  {
    /// <summary>
    /// Entries only arrive through Add and the indexer setter, both typed RouteItem, so the as cast
    /// in the getter yields null only for a stored null.
    /// </summary>
    private ArrayList _InnerList;

    public Route()
    {
      _InnerList = new ArrayList();
    }


    public void Add(RouteItem item)
    {
      _InnerList.Add(item);
    }
    public void Remove(RouteItem item)
    {
      _InnerList.Remove(item);
    }
    public void RemoveAt(int index)
    {
      _InnerList.RemoveAt(index);
    }
    /// <summary>
    /// Reverses the order in place, e.g. A, B, C becomes C, B, A; the items themselves are
    /// unchanged.
    /// </summary>
    public void Reverse()
    {
      _InnerList.Reverse();
    }
    public int IndexOf(RouteItem item)
    {
      return _InnerList.IndexOf(item);
    }
    public RouteItem this[int index]
    {
      get { return _InnerList[index] as RouteItem; }
      set { _InnerList[index] = value; }
    }
    public int Count
    {
      get { return _InnerList.Count; }
    }

    public class Enumerator : IEnumerator
    {
      private Route _Route;
      /// <summary>
      /// Starts at -1 so the first MoveNext lands on index 0; reading Current before that throws
      /// from the list indexer.
      /// </summary>
      private int _Index;

      public Enumerator(Route Route)
      {
        _Index = -1;
        _Route = Route;
      }

      public object Current
      {
        get { return _Route[_Index]; }
      }

      /// <summary>
      /// Count is read on every call, so items added during iteration are still visited.
      /// </summary>
      public bool MoveNext()
      {
        _Index++;
        return (_Index < _Route.Count);
      }

      public void Reset()
      {
        _Index = -1;
      }
    }

    /// <summary>
    /// A null file name writes nothing and raises no error.
    /// </summary>
    public void Serialize(string filename, string typeofsafetybody)
    {
      if (filename != null)
      {
        System.Xml.XmlDocument xmldoc = new System.Xml.XmlDocument();
        // The numbers are written in the invariant culture; reading accepts the invariant form
        // and falls back to the current culture for files written in it.
        xmldoc.AppendChild(xmldoc.CreateXmlDeclaration("1.0", "UTF-8", "yes"));
        System.Xml.XmlElement route = xmldoc.CreateElement("Route");
        xmldoc.AppendChild(route);

        System.Xml.XmlElement sectionnode = xmldoc.CreateElement("TypeOfSafetyBody");
        sectionnode.InnerText = typeofsafetybody;
        route.AppendChild(sectionnode);

        sectionnode = xmldoc.CreateElement("RouteItems");
        route.AppendChild(sectionnode);
        // From here route refers to the RouteItems section, so items are appended there and not
        // under the root.
        route = sectionnode;

        foreach (RouteItem item in _InnerList)
        {
          System.Xml.XmlElement routeitem = route.OwnerDocument.CreateElement("RouteItem");
          route.AppendChild(routeitem);

          System.Xml.XmlElement node = routeitem.OwnerDocument.CreateElement("Face");
          node.InnerText = item.Face.ToString();
          routeitem.AppendChild(node);
          node = routeitem.OwnerDocument.CreateElement("Point");
          routeitem.AppendChild(node);
          System.Xml.XmlElement pointnode = node.OwnerDocument.CreateElement("X");
          pointnode.InnerText = item.Point.X.ToString(CultureInfo.InvariantCulture);
          node.AppendChild(pointnode);
          pointnode = node.OwnerDocument.CreateElement("Y");
          pointnode.InnerText = item.Point.Y.ToString(CultureInfo.InvariantCulture);
          node.AppendChild(pointnode);
          pointnode = node.OwnerDocument.CreateElement("Z");
          pointnode.InnerText = item.Point.Z.ToString(CultureInfo.InvariantCulture);
          node.AppendChild(pointnode);
        }
        xmldoc.Save(filename);
      }
    }
    /// <summary>
    /// Tries the invariant form first, e.g. "1.5" gives 1.5. Text such as "1,5" fails that parse
    /// and is retried in the current culture; if that also fails, the exception reaches
    /// Deserialize's catch.
    /// </summary>
    private static double ParseCoordinate(string text)
    {
      double value;
      if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
        return value;
      return double.Parse(text);
    }
    public string Deserialize(string filename)
    {
      // The route is cleared before loading, so a failed load leaves it empty, or only partly
      // filled if a later item failed to parse.
      _InnerList.Clear();
      if (filename != null)
      {
        try
        {
          System.Xml.XmlDocument xmldoc = new System.Xml.XmlDocument();
          xmldoc.Load(filename);
          System.Xml.XmlElement route = xmldoc["Route"];
          // A missing element makes an indexer return null and the access throw, which the catch
          // turns into an empty result.
          foreach (System.Xml.XmlElement routeitem in route["RouteItems"])
          {
            RouteItem item = new RouteItem(
                new Vertex(
                  ParseCoordinate(routeitem["Point"]["X"].InnerText),
                  ParseCoordinate(routeitem["Point"]["Y"].InnerText),
                  ParseCoordinate(routeitem["Point"]["Z"].InnerText)),
                int.Parse(routeitem["Face"].InnerText));
            _InnerList.Add(item);
          }
          // The type is read only after all items, so a file that lacks it still fills the route
          // but returns an empty string.
          return route["TypeOfSafetyBody"].InnerText;
        }
        catch
        {
          // An empty string stands for any failure, as well as for a null file name.
          return "";
        }
      }
      return "";
    }


    #region IEnumerable Members

    /// <summary>
    /// The enumerator reads through the indexer at each step, so changes made to the route during
    /// iteration are seen at once without an error.
    /// </summary>
    public IEnumerator GetEnumerator()
    {
      return new Enumerator(this);
    }
    #endregion
  }
}
