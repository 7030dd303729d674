namespace Zenlelio.WELVIREL
{
	using System;
	using System.Diagnostics;
	using System.Collections.Generic;
	using System.Diagnostics.CodeAnalysis;
	using System.Reactive.Subjects;
	using System.Threading;

	/// <summary>
	/// Represents an implemenation of the <see cref="IProgress{T}"/> interface.
	/// </summary>
	/// <remarks>
	/// This class supports nested and thread safe progress reporting. Furhtermore
	/// it is used to transmit cancel requests from UI to the worker thread.
	/// </remarks>
	[DebuggerDisplay("{DebuggerDisplay,nq}")]
	public sealed class Progress : IProgress<double>, IObservable<ProgressChangedEventArgs>, IDisposable
	{
		#region Fields

		// The total value reported so far. This value is maintained by the observer passed to the derived instance.
		private double _Total = 0.0;

		// The currently reported value
		private double _Value = 0.0;

		// The range to which this progress value relates.
		private readonly double _Range = 1.0;

		// True if this instance is disposed.
		private bool _IsDisposed = false;

		// Contains the traits defining a progress stage.
		private readonly ProgressTraits _Traits;

		// The cancellation token used to transmit CancelRequests.
		private readonly CancellationToken _CancellationToken;

		// A stack containing a Progress object for each stage of the progress bar during nested progress reporting.
		private readonly Stack<Progress> _Stack;

		// The subscription for the Observer that is passed to the IObservable
		private readonly IDisposable _Subscription;

		// The observer passed to derived instances of this progress object.
		private readonly IProgressObserver _Observer;

		// The subject notifying subscribed observers of reported progress changes.
		private readonly Subject<ProgressChangedEventArgs> _Changed = new Subject<ProgressChangedEventArgs>();

		#endregion Fields

		#region Constructors and Destructors

		/// <summary>
		/// Invokes a new instance of this class.
		/// </summary>
		public Progress() : this(new ProgressTraits())
		{ }

		/// <summary>
		/// Invokes a new instance of this class.
		/// </summary>
		/// <param name="traits">The traits for intialialising the base level.</param>
		public Progress(ProgressTraits traits) : this(traits, CancellationToken.None)
		{ }

		/// <summary>
		/// Invokes a new instance of this class.
		/// </summary>
		/// <param name="traits">The traits for intialialising the base level.</param>
		/// <param name="cancellationToken">The cancellation token to be used for cancel requests.</param>
		public Progress(ProgressTraits traits, CancellationToken cancellationToken) : this(traits, cancellationToken, ProgressObserver.Empty)
		{ }

		/// <summary>
		/// Invokes a new instance of this class.
		/// </summary>
		/// <param name="traits">The traits for intialialising the base level.</param>
		/// <param name="cancellationToken">The cancellation token to be used for cancel requests.</param>
		/// <param name="observer">An observer to be called if the derived progress is reported.</param>
		public Progress(ProgressTraits traits, CancellationToken cancellationToken, IProgressObserver observer) : this(1.0, traits, cancellationToken, observer, new Stack<Progress>())
		{ }

		/// <summary>
		/// Invokes a new instance of this class.
		/// </summary>
		/// <param name="traits">The traits for intialialising the base level.</param>
		/// <param name="cancellationToken">The cancellation token to be used for cancel requests.</param>
		/// <param name="observer">An observer to be called if the derived progress is reported.</param>
		[Obsolete("Implement interface IProgressObserver")]
		public Progress(ProgressTraits traits, CancellationToken cancellationToken, IObserver<ProgressChangedEventArgs> observer)
			: this(1.0, traits, cancellationToken, new LegacyObserver(observer), new Stack<Progress>())
		{ }

		/// <summary>
		/// Initialises a new instance of the progress class with the given settings.
		/// </summary>
		/// <param name="range">Represents the range of the derived stage.</param>
		/// <param name="traits">The traits of the given stage.</param>
		/// <param name="cancellationToken">The token to be used for cancel requests.</param>
		/// <param name="observer">An observer to be called if the derived progress is reported.</param>
		/// <param name="stack">The stack to be used with the given progress.</param>
		private Progress(double range, ProgressTraits traits, CancellationToken cancellationToken, IProgressObserver observer, Stack<Progress> stack)
		{
			// A stage range must lie in [0, 1] as fraction of its parent.
			ThrowIfOutOfRange( range );
			Zenlelio.WELVIREL.Contracts.Contract.Requires<ArgumentNullException>(traits != null, "traits");
			Zenlelio.WELVIREL.Contracts.Contract.Requires<ArgumentNullException>(observer != null, "observer");
			Zenlelio.WELVIREL.Contracts.Contract.Requires<ArgumentNullException>(stack != null, "stack");

			this._Range = range;
			// The traits are cloned so later changes by the caller do not affect this stage.
			this._Traits = traits.Clone();
			this._CancellationToken = cancellationToken;

			this._Stack = stack;
			// The stack is shared by the root and all nested stages; the newest undisposed stage
			// is on top and receives all reports.
			this._Stack.Push(this);

			this._Observer = observer;
			// Subscribes through Current, which is now this instance, so the observer listens to
			// this stage's own subject.
			this._Subscription = this.Subscribe(observer);
		}

		/// <summary>
		/// Initialises a new instance of this class.
		/// </summary>
		/// <param name="range">Represents the range of the derived stage.</param>
		/// <param name="traits">The traits of the given stage.</param>
		/// <param name="parent">The paprent progress.</param>
		private Progress(double range, ProgressTraits traits, Progress parent)
			: this(range, traits, parent._CancellationToken, new Observer(parent, traits, range), parent._Stack)
		{ }

		#endregion Constructors and Destructors

		#region Public Properties

		/// <summary>
		/// Gets a value indicating whether cancellation has been requested.
		/// </summary>
		public bool IsCancellationRequested
		{
			get { return this._CancellationToken.IsCancellationRequested; }
		}

		#endregion Public Properties

		#region Properties

		/// <summary>
		/// Gets the currently active progress.
		/// </summary>
		private Progress Current
		{
			// Reports, increments and subscriptions are routed to the innermost active stage,
			// whichever instance they are called on.
			get { return this._Stack.Peek(); }
		}

		private string DebuggerDisplay
		{
			get
			{
				var caption = _Traits.Caption;
				return string.Format("Caption = {0}, Value = {1:0.##}", caption, _Value);
			}
		}

		#endregion Properties

		#region Public Methods

		/// <summary>
		/// Reports a progress change.
		/// </summary>
		/// <param name="value">The progress.</param>
		public void Report(double value)
		{
			// Calling Report on a parent while a child stage is open reports into the child.
			this.Current.OnReport(value);
		}

		/// <summary>
		/// Report the progress value using the default message.
		/// </summary>
		/// <param name="value">The progress.</param>
		private void OnReport(double value)
		{
			this.OnReport(value, this._Traits.Caption);
		}

		/// <summary>
		/// Report the progress value.
		/// </summary>
		/// <param name="value">The progress.</param>
		/// <param name="message">The message.</param>
		private void OnReport(double value, string message)
		{
			// Check that the value does not exceed the allowed range
			ThrowIfOutOfRange( value );

			// The stored value is what Increment adds to.
			this._Value = value;

			// Notify registered observers.
			this._Changed.OnNext(new ProgressChangedEventArgs(value, string.IsNullOrEmpty(message) ? this._Traits.Caption : message));
		}

		/// <summary>
		/// Defines the range of the next stage.
		/// </summary>
		/// <param name="range">The range of the next stage.</param>
		/// <returns>A nested progress object.</returns>
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "By design.")]
		public Progress NextStage(double range)
		{
			return this.NextStage(range, new ProgressTraits());
		}

		/// <summary>
		/// Specifies the range and the traits of the next stage.
		/// </summary>
		/// <param name="range">The range of the next stage.</param>
		/// <param name="traits">The progress traits of the next stage.</param>
		/// <returns>A nested progress object.</returns>
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "Microsoft.Contracts does not recognize this")]
		public Progress NextStage(double range, ProgressTraits traits)
		{
			// The range is checked here and again in the constructor; the Observer also checks
			// that the parent's completed total plus this range stays within 1.
			ThrowIfOutOfRange( range );

			// The new stage attaches to the innermost stage, not necessarily to this instance.
			return new Progress(range, traits, this.Current);
		}

		/// <summary>
		/// Specifies the traits of the next stage.
		/// </summary>
		/// <param name="traits">The progress traits of the next stage.</param>
		private void OnNextStage(ProgressTraits traits)
		{
			_Observer.OnNextStage( traits );
		}

		/// <summary>
		/// Throws an <see cref="OperationCanceledException"/> if cancellation has been requested.
		/// </summary>
		public void ThrowIfCancellationRequested()
		{
			this._CancellationToken.ThrowIfCancellationRequested();
		}

		/// <summary>
		/// Throws an <see cref="ArgumentOutOfRangeException"/> if the value is less than zero or 
		/// greater than one.
		/// </summary>
		/// <param name="value">The value to check.</param>
		private static void ThrowIfOutOfRange( double value )
		{
			// MathTools comparisons are used so values slightly beyond 0 or 1 within tolerance are
			// accepted.
			if( Math.MathTools.Less( value, 0.0 ) || Math.MathTools.Greater( value, 1.0 ) )
			{
				throw new ArgumentOutOfRangeException();
			}
		}

		/// <summary>
		/// Increments the progress bar by one step. 
		/// Progress uses the value stored in <see cref="ProgressTraits.Steps"/> to determine the 
		/// increment. 
		/// </summary>
		/// <param name="progress">The progress object.</param>
		/// <returns>The progress given.</returns>
		public static Progress operator ++(Progress progress)
		{
			progress.Increment();
			return progress;
		}

		/// <summary>
		/// Increments the progress bar by one step. 
		/// </summary>
		private void Increment()
		{
			Current.OnIncrement();
		}

		/// <summary>
		/// Increments the progress bar by one step.
		/// This method is called from the current instance.
		/// </summary>
		private void OnIncrement()
		{
			if ( this._Traits.Steps <= 0)
			{
				throw new InvalidOperationException(string.Format("Cannot increment progress with {0} steps.", this._Traits.Steps));
			}

			// Each step adds 1/Steps, for example Steps = 4 raises the value by 0.25 per
			// increment.
			this.Report(this._Value + 1.0 / this._Traits.Steps);
		}

		/// <summary>
		/// Subscribes an observer to this progress object.
		/// </summary>
		/// <param name="observer">The observer to subscribe.</param>
		/// <returns>The subscription.</returns>
		public IDisposable Subscribe(IObserver<ProgressChangedEventArgs> observer)
		{
			return Current.OnSubscribe( observer );
		}

		/// <summary>
		/// Subscribes an observer to this progress object.
		/// </summary>
		/// <param name="observer">The observer to subscribe.</param>
		/// <returns>The subscription.</returns>
		private IDisposable OnSubscribe(IObserver<ProgressChangedEventArgs> observer)
		{
			return this._Changed.Subscribe( observer );
		}

		/// <summary>
		/// Releases all resources of the progress bar. 
		/// This must be called to complete the progress value.
		/// </summary>
		public void Dispose()
		{
			if (!this._IsDisposed)
			{
				// Completing the subject lets the parent's Observer add this stage's range to the
				// parent total before the stage is removed.
				this._Changed.OnCompleted();
				this._Subscription.Dispose();
				this._Changed.Dispose();

				// Pop removes the top of the shared stack, so stages must be disposed in reverse
				// order of creation.
				this._Stack.Pop();
				this._IsDisposed = true;
			}
		}
		#endregion Public Methods

		#region Nested Types

		private sealed class Observer : IProgressObserver
		{
			#region Fields

			private readonly Progress _Progress;
			private readonly ProgressTraits _Traits;
			private readonly double _Range;

			#endregion Fields

			#region Constructors and Destructors

			public Observer(Progress progress, ProgressTraits traits, double range)
			{
				Zenlelio.WELVIREL.Contracts.Contract.Requires<ArgumentNullException>(progress != null, "progress");
				Zenlelio.WELVIREL.Contracts.Contract.Requires<ArgumentNullException>(traits != null, "traits");
				// The range must fit in what remains of the parent, for example a total of 0.7
				// allows at most 0.3.
				ThrowIfOutOfRange( progress._Total + range );

				this._Progress = progress;
				this._Traits = traits;
				this._Range = range;

				this._Progress.OnNextStage( traits );
			}

			#endregion Constructors and Destructors

			#region Public Methods and Operators

			private void Report(double value, string message)
			{
				this._Progress.OnReport(value, message);
			}

			public void OnNext(ProgressChangedEventArgs e)
			{
				// Maps a child value into the parent scale: total 0.5, range 0.25 and child value
				// 0.4 give 0.5 + 0.1 = 0.6.
				this.Report(this._Progress._Total + this._Range * e.Value, e.Message);
			}

			public void OnNextStage( ProgressTraits traits )
			{
				_Progress.OnNextStage( traits );
			}

			public void OnCompleted()
			{
				// The parent total only grows when a child completes, so a later stage starts
				// where the finished one ended.
				this._Progress._Total += this._Range;
				this.Report(this._Progress._Total, this._Traits.Caption);
			}

			public void OnError(Exception e)
			{
				// Nothing to do
			}
			#endregion Public Methods and Operators
		}

		private sealed class LegacyObserver : IProgressObserver
		{
			private readonly IObserver<ProgressChangedEventArgs> _Observer;

			public LegacyObserver(IObserver<ProgressChangedEventArgs> observer)
			{
				Zenlelio.WELVIREL.Contracts.Contract.Requires<ArgumentNullException>(observer != null, "observer");
				_Observer = observer;
			}

			public void OnNext(ProgressChangedEventArgs e)
			{
				_Observer.OnNext(e);
			}

			/// <summary>
			/// The older observer interface has no stage notification, so it is dropped.
			/// </summary>
			public void OnNextStage(ProgressTraits traits)
			{
			}

			public void OnError(Exception exception)
			{
				_Observer.OnError(exception);
			}

			public void OnCompleted()
			{
				_Observer.OnCompleted();
			}
		}
		#endregion Nested Types
	}
}
