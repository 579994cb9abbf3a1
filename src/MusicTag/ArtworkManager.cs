/*
 * Queues cover-art lookups and serves them one at a time on a background worker thread, reporting
 * each outcome through ArtworkObtained. RequestArtwork checks a request, enqueues it under a lock
 * on the queue, and starts a worker only when the loop flag is off. ArtworkLoop dequeues under the
 * same lock, resolves a URL through CoverArtFinder, downloads and decodes the image, and raises
 * the event with the image or with null. The queue, the loop flag and currentRequest are shared
 * between callers and the worker. ArtworkRequest carries the tag values and identifiers for one
 * lookup.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Net;
using System.Threading;

namespace MusicTag
{
	public class ArtworkManager
	{
		private Thread artworkThread;
		private Queue<ArtworkRequest> artworkQueue;
		private ArtworkRequest currentRequest;
		private Boolean _artworkLoopActive;
		private CoverArtFinder Search;
		private ArtworkRequestType ArtworkType;

		public ArtworkRequestType ActiveRequestType
		{
			get { return ArtworkType; }
			private set { ArtworkType = value; }
		}

		/// <summary>
		/// The setter raises the started event on a false-to-true change and the finished event on
		/// a true-to-false change. RequestArtwork and ArtworkLoop write _artworkLoopActive directly
		/// and raise those events themselves, so only CancelAllRequests goes through this property.
		/// </summary>
		private Boolean artworkLoopActive
		{
			get { return _artworkLoopActive; }

			set
			{
				Boolean oldValue = _artworkLoopActive;
				_artworkLoopActive = value;

				if (!oldValue && _artworkLoopActive)
				{
					if (_artworkLoopStartedEvent != null)
						_artworkLoopStartedEvent(this);
				}
				else if (oldValue && !_artworkLoopActive)
				{
					if (_artworkLoopFinishedEvent != null)
						_artworkLoopFinishedEvent(this);
				}
			}
		}

		//Artwork obtained
		private OnArtworkObtainedEvent _artworkObtainedEvent;
		/// <summary>
		/// Each accessor reads the delegate, builds the combined or reduced one, and swaps it in
		/// with CompareExchange. If another thread changed the field in between, the swap fails and
		/// the loop retries with the fresh value, so no subscription is lost without a lock.
		/// </summary>
		public event OnArtworkObtainedEvent ArtworkObtained
		{
			add
			{
				OnArtworkObtainedEvent handler = _artworkObtainedEvent;
				OnArtworkObtainedEvent oldHandler;

				do
				{
					oldHandler = handler;
					OnArtworkObtainedEvent newHandler = (OnArtworkObtainedEvent)Delegate.Combine(oldHandler, value);
					handler = System.Threading.Interlocked.CompareExchange<OnArtworkObtainedEvent>(ref _artworkObtainedEvent, newHandler, oldHandler);
				}
				while (handler != oldHandler);
			}

			remove
			{
				OnArtworkObtainedEvent handler = _artworkObtainedEvent;
				OnArtworkObtainedEvent oldHandler;

				do
				{
					oldHandler = handler;
					OnArtworkObtainedEvent newHandler = (OnArtworkObtainedEvent)Delegate.Remove(oldHandler, value);
					handler = System.Threading.Interlocked.CompareExchange<OnArtworkObtainedEvent>(ref _artworkObtainedEvent, newHandler, oldHandler);
				}
				while (handler != oldHandler);
			}
		}

		private OnLoopStartedEvent _artworkLoopStartedEvent;
		/// <summary>
		/// Same compare-and-swap subscription pattern as ArtworkObtained.
		/// </summary>
		public event OnLoopStartedEvent RequestLoopStarted
		{
			add
			{
				OnLoopStartedEvent handler = _artworkLoopStartedEvent;
				OnLoopStartedEvent oldHandler;

				do
				{
					oldHandler = handler;
					OnLoopStartedEvent newHandler = (OnLoopStartedEvent)Delegate.Combine(oldHandler, value);
					handler = System.Threading.Interlocked.CompareExchange<OnLoopStartedEvent>(ref _artworkLoopStartedEvent, newHandler, oldHandler);
				}
				while (handler != oldHandler);
			}
			remove
			{
				OnLoopStartedEvent handler = _artworkLoopStartedEvent;
				OnLoopStartedEvent oldHandler;

				do
				{
					oldHandler = handler;
					OnLoopStartedEvent newHandler = (OnLoopStartedEvent)Delegate.Remove(oldHandler, value);
					handler = System.Threading.Interlocked.CompareExchange<OnLoopStartedEvent>(ref _artworkLoopStartedEvent, newHandler, oldHandler);
				}
				while (handler != oldHandler);
			}
		}

		//Artwork done
		private OnLoopFinishedEvent _artworkLoopFinishedEvent;
		public event OnLoopFinishedEvent RequestLoopFinished
		{
			add
			{
				OnLoopFinishedEvent handler = _artworkLoopFinishedEvent;
				OnLoopFinishedEvent oldHandler;

				do
				{
					oldHandler = handler;
					OnLoopFinishedEvent newHandler = (OnLoopFinishedEvent)Delegate.Combine(oldHandler, value);
					handler = System.Threading.Interlocked.CompareExchange<OnLoopFinishedEvent>(ref _artworkLoopFinishedEvent, newHandler, oldHandler);
				}
				while (handler != oldHandler);
			}

			remove
			{
				OnLoopFinishedEvent handler = _artworkLoopFinishedEvent;
				OnLoopFinishedEvent oldHandler;

				do
				{
					oldHandler = handler;
					OnLoopFinishedEvent newHandler = (OnLoopFinishedEvent)Delegate.Remove(oldHandler, value);
					handler = System.Threading.Interlocked.CompareExchange<OnLoopFinishedEvent>(ref _artworkLoopFinishedEvent, newHandler, oldHandler);
				}
				while (handler != oldHandler);
			}
		}

		public ArtworkManager()
		{
			artworkQueue = new Queue<ArtworkRequest>();

			Search = new CoverArtFinder();

			_artworkLoopActive = false;
		}

		/// <summary>
		/// Bad input is reported at once on the caller's thread. A null request gives (null image,
		/// null request). A request lacking DFI, Artist or Album gives (null image, request).
		/// Nothing is queued in either case.
		/// </summary>
		public void RequestArtwork(ArtworkRequest request)
		{
			if (request == null)
			{
				OnArtworkObtainedEvent handler = _artworkObtainedEvent;

				if (handler != null)
				{
					handler(this, null, null);
				}
				return;
			}

			DatabaseFileIdentifier id = request.DFI;
			if (id == null || String.IsNullOrEmpty(request.Artist) || String.IsNullOrEmpty(request.Album))
			{
				OnArtworkObtainedEvent handler = _artworkObtainedEvent;

				if (handler != null)
				{
					handler(this, null, request);
				}
				return;
			}

			lock (artworkQueue)
			{
				// Set here only for the first item of an empty queue. The worker overwrites it for
				// each request it dequeues.
				if (artworkQueue.Count == 0)
				{
					ActiveRequestType = request.RequestType;
				}

				artworkQueue.Enqueue(request);

				// A running worker will reach this item, so no new thread is needed.
				if (_artworkLoopActive)
					return;

				//Once this is true, later requests don't have to restart the process.
				_artworkLoopActive = true;
			}

			// Raised outside the lock, on the caller's thread.
			OnLoopStartedEvent startedHandler = _artworkLoopStartedEvent;
			if (startedHandler != null)
				startedHandler(this);

			// An earlier worker may still be alive after clearing the flag while it raises its
			// finished event. It is aborted before a new thread replaces it.
			if (artworkThread != null)
			{
				if (artworkThread.IsAlive)
				{
					artworkThread.Abort();
				}
			}

			artworkThread = new Thread(new ThreadStart(ArtworkLoop));
			artworkThread.Name = "Artwork Thread";
			// A background thread does not keep the process running at exit.
			artworkThread.IsBackground = true;

			artworkThread.Start();
		}

		/// <summary>
		/// Each pass handles one request and reports exactly one result for it. The loop ends only
		/// when the queue is found empty.
		/// </summary>
		private void ArtworkLoop()
		{
			while (true)
			{
				try
				{
					String artToUse = null;

					//Grab the current item to be worked on...
					lock (artworkQueue)
					{
						// The flag is cleared inside the lock. A RequestArtwork call that enqueues
						// right after this sees false and starts a new worker.
						if (artworkQueue.Count == 0)
						{
							_artworkLoopActive = false;
							break;
						}
						currentRequest = artworkQueue.Dequeue();
					}

					ActiveRequestType = currentRequest.RequestType;

					//Grab the artwork!!
					artToUse = Search.ResolveCoverUrl(currentRequest.Title, currentRequest.Artist, currentRequest.Album);

					// A null or empty URL means no cover was found, reported as a null image.
					if (!String.IsNullOrEmpty(artToUse))
					{
						// The Image is disposed as soon as the handlers return, so a subscriber
						// that needs it later must copy it inside the handler.
						using (WebResponse resp = HttpWebRequest.Create(artToUse).GetResponse())
						using (Stream stream = resp.GetResponseStream())
						using (Image art = Image.FromStream(stream))
						{
							OnArtworkObtainedEvent handler = _artworkObtainedEvent;

							if (handler != null)
							{
								handler(this, art, currentRequest);
							}
						}
					}
					else
					{
						OnArtworkObtainedEvent handler = _artworkObtainedEvent;

						if (handler != null)
						{
							handler(this, null, currentRequest);
						}
					}
				}
				catch (Exception)
				{
					// This catches failures in lookup, download and decode alike. They are
					// reported as a null image for the request just dequeued, and the loop goes on
					// with the next item.
					OnArtworkObtainedEvent handler = _artworkObtainedEvent;

					if (handler != null)
					{
						handler(this, null, currentRequest);
					}
				}
			}

			//Loop has finished...
			OnLoopFinishedEvent finishedHandler = _artworkLoopFinishedEvent;
			// Raised on the worker thread, after the flag has been cleared.
			if (finishedHandler != null)
				finishedHandler(this);
		}

		/// <summary>
		/// Only pending items are dropped. The request already being worked on still completes and
		/// is reported. The worker then finds the queue empty and finishes.
		/// </summary>
		public void CancelAllRequests()
		{
			lock (artworkQueue)
			{
				if (artworkLoopActive)
				{
					artworkQueue.Clear();
				}
			}
		}
	}

	public partial class ArtworkRequest
	{
		private String _artist;
		private String _title;
		private String _album;
		private String _mbid;
		private DatabaseFileIdentifier _dfi;
		private TaggedMusicDataContainer _tmdc;
		private ArtworkRequestType _type;

		public String Artist
		{
			get { return _artist; }
			set { _artist = value; }
		}

		public String Title
		{
			get { return _title; }
			set { _title = value; }
		}

		public String Album
		{
			get { return _album; }
			set { _album = value; }
		}

		public String MBID
		{
			get { return _mbid; }
			set { _mbid = value; }
		}

		public DatabaseFileIdentifier DFI
		{
			get { return _dfi; }
			set { _dfi = value; }
		}

		public TaggedMusicDataContainer TMDC
		{
			get { return _tmdc; }
			set { _tmdc = value; }
		}

		public ArtworkRequestType RequestType
		{
			get { return _type; }
			set { _type = value; }
		}

		/// <summary>
		/// Every constructor funnels into Init. Init never sets RequestType, so it keeps the enum's
		/// default unless assigned afterwards.
		/// </summary>
		public ArtworkRequest(string artist, string title, string album, DatabaseFileIdentifier dfi)
		{
			Init(artist, title, album, null, dfi, null);
		}

		public ArtworkRequest(string artist, string title, string album, string mbid, DatabaseFileIdentifier dfi)
		{
			Init(artist, title, album, mbid, dfi, null);
		}

		public ArtworkRequest(String artist, String title, String album, String mbid, DatabaseFileIdentifier dfi, TaggedMusicDataContainer tmdc)
		{
			Init(artist, title, album, mbid, dfi, tmdc);
		}

		private void Init(String artist, String title, String album, String mbid, DatabaseFileIdentifier dfi, TaggedMusicDataContainer tmdc)
		{
			_artist = artist;
			_title = title;
			_album = album;
			_mbid = mbid;
			_dfi = dfi;
			_tmdc = tmdc;
		}
	}
}
