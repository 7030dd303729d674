using System;
using System.Collections.Generic;
using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
	/// <summary>
	/// Container und Manager für DME-Propertys, die durch den DMEServer bezogen werden
	/// können.
	///
	/// Diese Information eine Job General Information, kann durch den Client mit
	/// ReadJobGeneralInfo an den Core übertragen und dort in der Result-Datei für den
	/// Job abgelegt werden. Dadurch entsteht die Verbindung zwischen Historie von
	/// Ausführungsparametern und tatsächlich gewonnenem Resultat.
	/// 
	/// Ausgestattet mit einem Dictionary, das die Verbindung des Indexkeys zu einem
	/// Publisher herstellt.
	/// Bietet auch ein Array, das von Performance- und Data-Translation-Gründen an
	/// das Server-Interface geliefert wird. 
	/// </summary>
	public class PropertyContainerForGet
	{
		/// <summary>
		/// Keys are unique, so adding under an existing name replaces the earlier publisher.
		/// </summary>
		private Dictionary<string, PropertyPublisherForGet> dictionary =
			new Dictionary<string, PropertyPublisherForGet>();
		private PropertyPublisherForGet[] publisherArray;

		/// <summary>
		/// Constructor.
		/// </summary>
		public PropertyContainerForGet()
		{
		}

		/// <summary>
		/// Fügt einen <see cref="PropertyPublisherForGet"/> im Container hinzu.
		/// </summary>
		/// <param name="name">Name des <see cref="PropertyPublisherForGet"/>s.</param>
		/// <param name="propertyPublisher">Ein <see cref="PropertyPublisherForGet"/>.</param>
		public void AddPropertyPublisher(string name,
			PropertyPublisherForGet propertyPublisher)
		{
			// Locks on the instance itself, so outside code that locks this object also blocks
			// these calls.
			lock (this)
			{
				dictionary[name] = propertyPublisher;
				// Clearing the cache after every change keeps the array in step with the
				// dictionary.
				publisherArray = null;		// Neu anlegen bei nächster Publisher-Access
			}
		}

		/// <summary>
		/// Entfernt einen <see cref="PropertyPublisherForGet"/> aus dem Container.
		/// </summary>
		/// <param name="name">Name des <see cref="PropertyPublisherForGet"/>s.</param>
		public void RemovePropertyPublisher(string name)
		{
			lock (this)
			{
				dictionary.Remove(name);
				publisherArray = null;		// Neu anlegen bei nächster Publisher-Access
			}
		}

		/// <summary>
		/// Liefert alle Publisher als Array, nachdem jeder für den Zugriff initialisiert wurde.
		/// </summary>
		/// <returns>Das Array der Publisher.</returns>
		public object[] GetPublisherArrayForAccess()
		{
			lock (this)
			{
				if (publisherArray == null)
				{   // Materialisieren den Index als Array
					// The order follows the dictionary's value order, which is not promised to
					// follow insertion order.
					publisherArray = new PropertyPublisherForGet[dictionary.Count];
					dictionary.Values.CopyTo(publisherArray, 0);
				}

				// Every publisher is refreshed on every call, not only when the array is rebuilt.
				for (int i = 0; i < publisherArray.Length; i++)
				{
					publisherArray[i].InitBeforeAccess();
				}

				// The cached array itself is returned, so a caller changing its entries changes
				// the cache.
				return publisherArray;
			}
		}

		/// <summary>
		/// Property <see cref="PropertyPublisherForGet"/>: StandardPosition.
		/// </summary>
		public PropertyPublisherForGet StandardPositionPublisher
		{
			get
			{
				// Reads without the lock, unlike the methods above, so it can overlap with a
				// concurrent add or remove.
				if (dictionary.ContainsKey("StandardPosition"))
				{
					return dictionary["StandardPosition"];
				}
				return null;
			}
		}
	}
}
