using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Text;
using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
	/// <summary>
	/// Die PropertyManager-Klasse stellt statische Methoden zum Auffinden von DME-Propertys in
	/// einem Byte-Code-Objektmodell und zum Auslesen bzw. Setzen der Propertywerte bereit.
	/// Als Anzeiger für ein DME-Property gilt ein Property, das entsprechend von Custom
	/// Attributes markiert ist. Die DME-Propertybezeichnungen ergeben sich teilweise aus den
	/// Custom Attributes, teilweise aber auch aus den .NET-Propertynamen.
	/// </summary>
	public class PropertyManager
	{
		/// <summary>
		/// Each matching property adds one entry, or two when it has a default property: the
		/// default's type entry first, then the property's own entry, both under the same name. For
		/// example Speed with a default gives two entries named "Speed".
		/// </summary>
		private static ArrayList CollectEnumerableProperties(object dmeObject,
				bool recursive, string prefixString)
		{   // Collects enumerable property infos from the DME object.
			// Collected enumerable properties are resursively browsed, if recursive flag is set.
			PropertyInfo[] allPropInfos = dmeObject.GetType().GetProperties();
			ArrayList desiredPropInfos = new ArrayList();

			for (int i = 0; i < allPropInfos.Length; i++)
			{
				PropertyInfo propInfo = allPropInfos[i];
				if (IsAttributeDefined(dmeObject, propInfo, typeof(DMEEnumPropAttribute)))
				{
					DMEPropertyType dmePropType = GetDMEPropertyType(propInfo.PropertyType);
					string propName = prefixString + propInfo.Name;
					PropertyInfo defPropInfo = GetDefaultPropertyInfo(propInfo);
					if (defPropInfo != null)
					{   // Extra Info für Default Property.
						DMEPropertyType defPropType = GetDMEPropertyType(defPropInfo.PropertyType);
						DMEPropertyInfo aDefPropInfo = new DMEPropertyInfo(propName, defPropType);
						desiredPropInfos.Add(aDefPropInfo);
					}

					DMEPropertyInfo aPropInfo = new DMEPropertyInfo(propName, dmePropType);
					desiredPropInfos.Add(aPropInfo);
					// Only class-typed, navigable properties are descended into, and a null value
					// ends the descent on that branch without an error.
					if (recursive && (dmePropType == DMEPropertyType.Property) &&
						IsAttributeDefined(dmeObject, propInfo, typeof(DMENavigableAttribute)))
					{
						object subObject = propInfo.GetValue(dmeObject, null);
						if (subObject != null)
						{   // Recursive Descend
							// Child names get the parent path and a dot, so Speed's children
							// appear as "Speed.Act" style names.
							desiredPropInfos.AddRange(CollectEnumerableProperties(subObject, recursive,
								propName + "."));
						}
					}
				}
			}
			return desiredPropInfos;
		}

		/// <summary>
		/// Type is matched by full name; double, int and bool map to Number, and string and enums
		/// both map to String.
		/// </summary>
		internal static DMEPropertyType GetDMEPropertyType(Type propertyType)
		{
			DMEPropertyType dmePropType;
			#region Property-Typ-Suche DME-spezifisch
			switch (propertyType.FullName)
			{
				case "System.String":
					dmePropType = DMEPropertyType.String;
					break;
				case "System.Double":		// Numeric, Geometry
				case "System.Int32":
				case "System.Boolean":
					dmePropType = DMEPropertyType.Number;
					break;
				case "System.Double[]":
					dmePropType = DMEPropertyType.Vector;	// Special x,y,z- property
					break;
				default:
					// Checked before the IsClass test, so these special types are never treated as
					// navigable sub-objects.
					if (propertyType.FullName == DMEPropertyInfo.DMEIJKTypeName)
					{
						dmePropType = DMEPropertyType.Vector;	// Special {i,j,k}-property
						break;
					}
					if (propertyType.FullName == typeof(OrientedBoundingBox[]).FullName)
					{
						dmePropType = DMEPropertyType.CollisionVolume;
						break;
					}
					if (propertyType.FullName == typeof(SphereAlignmentVolume).FullName)
					{
						dmePropType = DMEPropertyType.AlignmentVolume;
						break;
					}
					if (propertyType.IsEnum)
					{
						dmePropType = DMEPropertyType.String;
						break;
					}
					// Any other class, including arrays not named above, counts as a navigable
					// property; value types left over become Other.
					if (propertyType.IsClass)
					{
						dmePropType = DMEPropertyType.Property;
						break;
					}
					dmePropType = DMEPropertyType.Other;
					break;
			}
			#endregion
			return dmePropType;
		}

		private enum DesiredAccess
        {
			DontCare,
			Read,
			Write
		}

		private enum DesiredType
		{
			DontCare,
			Numeric,
			String,
			DMEIJK
		}

		/// <summary>
		/// Property-Info auf einem Objekt, das bei Set und Get vorgehalten
		/// werden kann.
		/// </summary>
		private class PropertyAccessInfo
        {
			private object objectWithProperty;
			private PropertyInfo propInfo;
			private string fullName;

			public PropertyAccessInfo(object objectWithProperty,
				PropertyInfo propInfo, string fullName)
			{
				this.objectWithProperty = objectWithProperty;
				this.propInfo = propInfo;
				this.fullName = fullName;
			}
			/// <summary>
			/// Liest den Wert des Properties am Objekt.
			/// </summary>
			/// <returns>Der aktuelle Wert des Properties.</returns>
			public object GetPropertyValue()
            {
				return propInfo.GetValue(objectWithProperty, null);
            }

			/// <summary>
			/// Umwandung von Reflection-Zugriff auf Property-Objekt und umgekehrt.
			/// </summary>
			public Property Property
			{
				get
				{
					#region Get Property Value
					Property result;
					// A null string is read as an empty string; any other null value ends in a
					// PropertyAccessException in the last branch.
					object value = propInfo.GetValue(objectWithProperty, null);
					if ((value == null) && propInfo.PropertyType.Equals(typeof(string)))
					{
						value = string.Empty;
					}
					if (value is double)
					{
						result = new PropertyNumericValue(fullName, (double)value);
					}
					else if (value is MemoryStream)
					{
						// The stream bytes are decoded as ASCII, so any byte above 127 becomes a
						// replacement character.
						result = new PropertyXMLValue(fullName, Encoding.ASCII.GetString(((MemoryStream)value).ToArray()));
					}
					else if (value is string)
					{
						result = new PropertyStringValue(fullName, (string)value);
					}
					else if (value is int)
					{
						result = new PropertyNumericValue(fullName, (int)value);
					}
					else if (value is bool)
					{
						// A bool is reported as a numeric value, matching the Number type given to
						// bool in GetDMEPropertyType.
						result = new PropertyNumericValue(fullName, (bool)value);
					}
					else if (value is DMEIJK)
					{
						DMEIJK dmeIJK = (DMEIJK)value;
						double[] valueArray = new double[] {dmeIJK.i, dmeIJK.j, dmeIJK.k};
						result = new PropertyNumericArray(fullName, valueArray);
					}
					else if (value is double[])
					{
						result = new PropertyNumericArray(fullName, (double[])value);
					}
					else if ((value != null) && value.GetType().IsEnum)
					{
						result = new PropertyStringValue(fullName, value.ToString());
					}
					else if (value is OrientedBoundingBox[])
					{
						result = new PropertyCollisionVolume(fullName, (OrientedBoundingBox[])value);
					}
					else if (value is SphereAlignmentVolume)
					{
						result = new PropertyAlignmentVolume(fullName, (SphereAlignmentVolume)value);
					}
					else
					{
						throw new PropertyAccessException(string.Format(
							"Das Property \"{0}\" hat den unerwarteten Typ \"{1}\"",
							propInfo.Name, (value == null ? propInfo.PropertyType : value.GetType()).ToString()), "Property");
					}
					#endregion
					return result;
				}
				set
				{
					#region Set Property Value
					object propVal = null;
					// Three values only count as an {i,j,k} vector when the target is DMEIJK; any
					// other target takes the first value as a scalar.
					if ((value is PropertyNumericArray) && (value.ValueCount == 3) &&
						propInfo.PropertyType.Equals(typeof(DMEIJK)))
					{   // Set DMEIJK
						double[] valueArray = ((PropertyNumericArray)value).ValueArray;
						propVal = new DMEIJK(valueArray[0], valueArray[1], valueArray[2]);
					}
					else
					{   // Set scalar
						// Only the first value is used; extra values in the incoming property are
						// dropped.
						propVal = value[0];
						if (propInfo.PropertyType.Equals(typeof(bool)))
						{
							// Any nonzero number means true, so 0.5 and -1 both set true; the cast
							// assumes the value is a boxed double.
							propVal = (double)propVal == 0 ? false : true;
						}
						else if (propInfo.PropertyType.IsEnum)
						{
							// Parsing ignores case, so "on" and "ON" set the same enum member; an
							// unknown name throws from Enum.Parse.
							propVal = Enum.Parse(propInfo.PropertyType, propVal.ToString(), true);
						}
					}
					propInfo.SetValue(objectWithProperty, propVal, null);
					#endregion
				}
			}
		}
		/// <summary>
		/// Walks a dotted name such as "Speed.Act" one part at a time. Middle parts must be
		/// navigable and non-null, and the last part must carry the access attribute. Attribute
		/// control checks are made against the object that owns the property being checked.
		/// </summary>
		private static PropertyAccessInfo FindProperty(object dmeObject, string dmeFullName,
			Type accessAttribute, bool resolveDefault, DesiredAccess desiredAccess,
			DesiredType desiredType)
		{   // Versucht das Property zum angegebenen Namen zu finden und gibt die PropertyInfo
			// zurück. Eine PropertyAccessException wird bei nicht-auffindbarem Property mit dem gegebenen
			// Namen geworfen.
			string[] nameParts = dmeFullName.Split('.');
			int maxIndex = nameParts.Length - 1;
			int index = 0;
			object currentObject = dmeObject;
			PropertyInfo propInfo = null;

			do
			{   // Property-Zugriff-Baum-Navigation
				Type type = currentObject.GetType();
				// The lookup is case-sensitive and throws if two properties share this name, for
				// example through hiding in a derived type.
				propInfo = type.GetProperty(nameParts[index]);
				#region Aktuellen Zugriff prüfen
				if (propInfo == null)
				{   // Failed to resolve property reference.
					throw new PropertyAccessException(string.Format("Der Typ {0} hat kein Property \"{1}\".", type.FullName, nameParts[index]), "FindProperty");
				}
				if (index == maxIndex)
				{   // End of Tree
					// Check Access des letzten Teils
					if (!IsAttributeDefined(currentObject, propInfo, accessAttribute))
					{   // Bad access attribute
						throw new PropertyAccessException(string.Format("Das Property \"{0}\" des Typs \"{1}\" hat nicht das Attribut \"{2}\"", propInfo.Name, type.FullName, accessAttribute.FullName), "FindProperty");
					}
					// With a default property, access moves to the default property on the value
					// of the named property, so "Speed" reads or writes the same value as its
					// default.
					if (resolveDefault)
					{	// Lösen des "DefaultProperty"-Konzept
						PropertyInfo dpi = GetDefaultPropertyInfo(propInfo);
						if (dpi != null)
						{
							// The default property's value lives on the named property's value, so
							// that value becomes the object to access.
							currentObject = propInfo.GetValue(currentObject, null);
							if (currentObject == null)
							{
								throw new PropertyAccessException("Es fehlt die Instanz für das Default-Property.", "FindProperty");
							}
							if (!IsAttributeDefined(currentObject, dpi, accessAttribute))
							{   // Bad access attribute of default property
								throw new PropertyAccessException(string.Format("Das Default-Property \"{0}\" hat nicht das Attribut \"{1}\".", dpi.Name, accessAttribute.FullName), "FindProperty");
							}
							propInfo = dpi;
						}
					}
				}
				else
				{   // Zwischenglied
					#region Zwischenglied Prüfung
					if (!IsAttributeDefined(currentObject, propInfo, typeof(DMENavigableAttribute)))
					{   // Navigation auf einem nicht navigierbaren Property
						throw new PropertyAccessException(string.Format("Das Property \"{0}\" im Zugriffspfad ist nicht navigierbar", propInfo.Name), "FindProperty");
					}
					currentObject = propInfo.GetValue(currentObject, null);
					if (currentObject == null)
					{
						throw new PropertyAccessException(string.Format("Das Property \"{0}\" im Zugriffspfad liefert null", propInfo.Name), "FindProperty");
					}
					#endregion
				}
				#endregion
				index++;
			} while (index <= maxIndex);

			#region Check Access
			// DontCare skips the check; Read and Write are checked on the final property only,
			// after any default was applied.
			switch (desiredAccess)
			{
				case DesiredAccess.Read:
					if (!propInfo.CanRead)
					{
						throw new PropertyAccessException(string.Format("Das Property \"{0}\" ist nicht lesbar.", dmeFullName), "FindProperty");
					}
					break;
				case DesiredAccess.Write:
					if (!propInfo.CanWrite)
					{
						throw new PropertyAccessException(string.Format("Das Property \"{0}\" ist nicht schreibbar.", dmeFullName), "FindProperty");
					}
					break;
			}
			#endregion
			#region Check Data-Type
			// DMEIJK and DontCare skip the type check, so a three-value write reaches a property
			// of any type and is only checked in the setter.
			switch (desiredType)
			{
				case DesiredType.Numeric:
					if ((!propInfo.PropertyType.Equals(typeof(double))) &&
						(!propInfo.PropertyType.Equals(typeof(bool))))
					{
						throw new PropertyAccessException(string.Format("Das Property \"{0}\" ist nicht vom Typ \"double\" oder \"bool\".", dmeFullName), "FindProperty");
					}
					break;
				case DesiredType.String:
					if ((!propInfo.PropertyType.Equals(typeof(string))) &&
						(!propInfo.PropertyType.IsEnum))
					{
						throw new PropertyAccessException(string.Format("Das Property \"{0}\" ist nicht vom Typ \"string\".", dmeFullName), "FindProperty");
					}
					break;
			}
			#endregion

			// The object kept is the owner of the final property, so later reads and writes go
			// straight to it without walking the path again.
			return new PropertyAccessInfo(currentObject, propInfo,
				dmeFullName);
		}

		/// <summary>
		/// Die DME-Propertysemantik festlegende Umgehung, bei der das ".Default"-Property
		/// am Zielobjekt des angegebenen Properties gesucht wird. Die Suche ist nicht rekursiv,
		/// d.h. liefert das '.Default' selbst ein Property, wird es nicht weiter aufgelöst.
		/// </summary>
		/// <param name="parentPropertyInfo">.NET-Property, an dem '.Default' angewendet
		///		wird. Wird kein '.Default' gefunden, wird null zurückgegeben.</param>
		/// <returns>Das .NET-PropertyInfo für das '.Default' am Objekt von parentPropertyInfo
		///		oder null, wenn es nicht existiert.</returns>
		public static PropertyInfo GetDefaultPropertyInfo(PropertyInfo parentPropertyInfo)
		{   // Versucht DefaultProperty am Ziel von parentPropertyInfo zu finden.
			// Wird null zurückgegeben, hat parentPropertyInfo keine DefaultFlags, oder Ziel
			// hat keine DefaultPropertyAttributes oder das angegebene Property ist nicht
			// aufzufinden.
			Type valueType = parentPropertyInfo.PropertyType;
			PropertyInfo resultInfo = null;
			// Only class types are searched; the attribute may come from a base class because
			// inherit is true.
			if (valueType.IsClass && valueType.IsDefined(typeof(DMEDefaultPropertyAttribute), true))
			{
				string defaultPropertyName = ((DMEDefaultPropertyAttribute)
					(valueType.GetCustomAttributes(typeof(DMEDefaultPropertyAttribute), true)[0])).DefaultPropertyName;
				// A name not found on the type gives null, which callers treat the same as having
				// no default.
				resultInfo = valueType.GetProperty(defaultPropertyName);
			}

			return resultInfo;
		}
		/// <summary>
		/// With ignoreErrors, names that fail are dropped, so the result can be shorter than
		/// propertyNames and positions no longer line up.
		/// </summary>
		private static ArrayList FindPropertiesForRead(object dmeObject,
			string[] propertyNames, Type accessAttribute, bool ignoreErrors)
		{   // Sucht die Liste der angegebenen Propertys an dmeObject. Kann für DME-Get-Properties
			// und DME-Set-Properties verwendet werden, da beide GetValue verwenden können.
			ArrayList propertyArrayList = new ArrayList();
			for (int i = 0; i < propertyNames.Length; i++)
			{
				try
				{
					PropertyAccessInfo pai = FindProperty(dmeObject, propertyNames[i],
						accessAttribute, true, DesiredAccess.Read, DesiredType.DontCare);
					propertyArrayList.Add(pai);
				}
				catch (PropertyAccessException)
				{
					if (!ignoreErrors)
					{
						throw;
					}
				}
			}
			return propertyArrayList;
		}

		private static ArrayList FindPropertiesForReadMultiple(object[] dmeObjects,
			string[] propertyNames, Type accessAttribute, bool ignoreErrors)
		{   // Sucht die Liste der angegebenen Propertys an den übergebenen Objekten. Kann für 
			// DME-Get-Properties und DME-Set-Properties verwendet werden, da beide GetValue verwenden können.
			// Dabei wird auf allen Objekten das Property gesucht, das zuletzt gefundene wird 
			// verwendet.
			ArrayList propertyArrayList = new ArrayList();
			for (int i = 0; i < propertyNames.Length; i++) 
			{
				string name = propertyNames[i];
				PropertyAccessInfo currentPai = null;
				for (int j = 0; j < dmeObjects.Length; j++) 
				{
					try
					{
						// Every object is tried and a later match overwrites an earlier one, so
						// the last object that has the property wins.
						currentPai = FindProperty(dmeObjects[j],name, accessAttribute, true, DesiredAccess.Read, DesiredType.DontCare);
					}
					catch (PropertyAccessException)
					{
						// Property an diesem Objekt nicht vorhanden.
					}
				}
				if (currentPai != null)
				{
					propertyArrayList.Add(currentPai);
				}
				else 
				{
					if (!ignoreErrors)
					{
						throw new PropertyAccessException(
							string.Format("Das Property \"{0}\" konnte an keinem der {1} Objekte gefunden werden.", name, dmeObjects.Length), 
							"FindPropertyForSetProp");
					}
				}
				
			}
			return propertyArrayList;
		}

		private static ArrayList FindPropertiesForWrite(object dmeObject, Property[] properties,
			Type accessAttribute)
		{   // Sucht die Liste der in properties enthaltenen Properties am dmeObject.
			// Der Typ des Property-Objekts bestimmt den erwarteten Typ des gefundenen Properties.
			ArrayList alPropertyInfo = new ArrayList();
			// All names are checked before any value is written, so a bad name or type stops the
			// call with nothing changed.
			for (int i = 0; i < properties.Length; i++)
			{
				Property prop = properties[i] as Property;
				PropertyManager.DesiredType desiredType;
				// The Property object's type sets the required target type: numeric needs double
				// or bool, string needs string or an enum.
				if (prop is PropertyNumericValue)
				{
					desiredType = PropertyManager.DesiredType.Numeric;
				}
				else if (prop is PropertyStringValue)
				{
					desiredType = PropertyManager.DesiredType.String;
				}
				else if ((prop is PropertyNumericArray) && (prop.ValueCount == 3))
				{  // Spezialfall {i,j,k}
					desiredType = PropertyManager.DesiredType.DMEIJK;
				}
				else
				{
					throw new PropertyAccessException("Das Property-Objekt hat einen unerwarteten Typ. Nur numerische oder String-Properties können geschrieben werden.", "FindPropertyForWrite");
				}
				PropertyAccessInfo pai = FindProperty(dmeObject, prop.Name, accessAttribute, true, DesiredAccess.Write, desiredType);
				alPropertyInfo.Add(pai);
			}
			return alPropertyInfo;
		}

		/// <summary>
		/// Diese als Hilfsmethode getarnte Überprüfungsmethode prüft die Gültigkeitseigenschaft eines
		/// PropertyNamensarrays.
		/// </summary>
		/// <param name="dmeObject">Das zu prüfende Objekt.</param>
		/// <param name="propertyNames">Im Property-Array enthaltene fully-qualified-names (ohne Root-Object). Array beginnt bei Index 0.</param>
		/// <param name="accessAttribute">Zu prüfendes Zugriffsattribut.</param>
		public static void CheckRequestedProperties(object dmeObject, string[] propertyNames,
			Type accessAttribute)
		{
			// Used only for its exceptions; the first name that fails throws, and the found list
			// is thrown away.
			FindPropertiesForRead(dmeObject, propertyNames, accessAttribute, false);
		}

		/// <summary>
		/// Diese als Hilfsmethode getarnte Überprüfungsmethode prüft die Gültigkeitseigenschaft eines
		/// PropertyNamensarrays für einen Job über mehrere Objekte. Dabei wird auf allen Objekten das Property gesucht.
		/// </summary>
		/// <param name="dmeObjects">Die zu prüfenden Objekte.</param>
		/// <param name="propertyNames">Im Property-Array enthaltene fully-qualified-names (ohne Root-Object). Array beginnt bei Index 0.</param>
		/// <param name="accessAttribute">Zu prüfendes Zugriffsattribut.</param>
		public static void CheckRequestedPropertiesMultiple(object[] dmeObjects, string[] propertyNames,
			Type accessAttribute)
		{
			FindPropertiesForReadMultiple(dmeObjects, propertyNames, accessAttribute, false);
		}

		/// <summary>
		/// Liest die Werte der angegebenen Properties.
		/// </summary>
		public static Property[] GetPropertyValues(object dmeObject, string[] propertyNames,
			Type accessAttribute, bool ignoreErrors)
		{   // Liest die Werte aller angegebenen Properties aus.
			// Bei ignoreErrors = true fehlen nicht gefundene Properties in der Rückgabe.
			ArrayList alPropertyInfo = FindPropertiesForRead(dmeObject, propertyNames, accessAttribute,
				ignoreErrors);
			ArrayList values = new ArrayList(alPropertyInfo.Count);
			for (int i = 0; i < alPropertyInfo.Count; i++)
			{
				PropertyAccessInfo pai = alPropertyInfo[i] as PropertyAccessInfo;
				values.Add(pai.Property);
			}

			// The result holds only the properties found; with ignoreErrors the order matches the
			// names that were found.
			return (Property[])values.ToArray(typeof(Property));
		}

		/// <summary>
		/// Liest die Werte der angegebenen Properties an einer Liste von Objekten aus.
		/// Dabei wird auf allen Objekten das Property gesucht, das zuletzt gefundene wird 
		/// verwendet.
		/// </summary>
		public static Property[] GetPropertyValuesMultiple(object[] dmeObjects, string[] propertyNames,
			Type accessAttribute, bool ignoreErrors)
		{   // Liest die Werte aller angegebenen Properties aus.
			// Bei ignoreErrors = true fehlen nicht gefundene Properties in der Rückgabe.
			ArrayList alPropertyInfo = FindPropertiesForReadMultiple(dmeObjects, propertyNames,
				accessAttribute, ignoreErrors);
			ArrayList values = new ArrayList(alPropertyInfo.Count);
			for (int i = 0; i < alPropertyInfo.Count; i++)
			{
				PropertyAccessInfo pai = alPropertyInfo[i] as PropertyAccessInfo;
				values.Add(pai.Property);
			}

			return (Property[])values.ToArray(typeof(Property));
		}

		/// <summary>
		/// Setzt Werte für Properties eines dmeObjects.
		/// </summary>
		public static void SetPropertyValues(object dmeObject, Property[] properties,
			Type accessAttribute)
		{   // Setzt die Properties mit den zugehörigen Werten.
			// Scheitert beim ersten nicht auffindbaren Property bzw. bei einer Zuweisung wg.
			// Type-Mismatch.
			ArrayList alPropertyInfo = FindPropertiesForWrite(dmeObject, properties, accessAttribute);
			for (int i = 0; i < alPropertyInfo.Count; i++)
			{
				PropertyAccessInfo pai = (PropertyAccessInfo)alPropertyInfo[i];
				// Index i lines up with properties[i] because FindPropertiesForWrite adds exactly
				// one entry per input or throws.
				pai.Property = properties[i];
			}
		}

		/// <summary>
		/// Liefert die aufzählbaren Properties eines dmeObjects bzw. des über dmeFullName
		/// erreichten Unterobjekts. Bei recursive werden navigierbare Unterobjekte mit
		/// hierarchischen Namen einbezogen.
		/// </summary>
		public static DMEPropertyInfo[] EnumerateProperties(object dmeObject, string dmeFullName,
			bool recursive)
		{   // Bei leerem Namen wird direkt an root-Objekt aufgesetzt.
			object targetObject = dmeObject;
			// An empty name lists the root object itself; a null name throws.
			if (dmeFullName.Length > 0)
			{
				// The default is not resolved here, so the listing shows the named sub-object's
				// own properties.
				targetObject = FindProperty(dmeObject, dmeFullName, typeof(DMEEnumPropAttribute),
					false, DesiredAccess.Read, DesiredType.DontCare).GetPropertyValue();
			}

			ArrayList al = CollectEnumerableProperties(targetObject, recursive, string.Empty);
			return (DMEPropertyInfo[])al.ToArray(typeof(DMEPropertyInfo));
		}

		/// <summary>
		/// Prüft ob ein Atribut am PropretyInfo des DME-Objektes definiert ist.
		/// </summary>
		/// <param name="dmeObject">.NET-Objekt am dessen PropertyInfo-Typ gesuch werden soll.</param>
		/// <param name="propInfo">PropertyInfo eines PropertyInfo-Objektes.</param>
		/// <param name="attributeType">Typattribut.</param>
		/// <returns>true, wenn das Attribut definiert und ggf. durch das Kontroll-Property freigegeben ist.</returns>
		private static bool IsAttributeDefined(object dmeObject, PropertyInfo propInfo, Type attributeType)
		{
			object[] attrs = propInfo.GetCustomAttributes(attributeType, true);
			if (attrs.Length == 0)
			{   // Attribut nicht vorhanden.
				return false;
			}
			else
			{
				// Only the first attribute is read; the cast needs the attribute to derive from
				// DMEPropertyAttribute.
				DMEPropertyAttribute dpa = (DMEPropertyAttribute)attrs[0];
				if (!dpa.IsControlled)
				{   // Bedingungslose Presentation.
					return true;
				}
				else
				{   // Anzeige abhängig von Kontroll-Property.
					// The control property is looked up on the given object and must be a bool; if
					// it is missing, conProp is null and GetValue throws.
					PropertyInfo conProp = dmeObject.GetType().GetProperty(dpa.ControlPropertyName, typeof(bool));
					object obValue = conProp.GetValue(dmeObject, null);
					return (bool)obValue;
				}
			}
		}
	}
}
