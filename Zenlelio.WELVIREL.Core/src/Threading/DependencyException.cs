/*
 * Exceptions for dependency failures. DependencyException requires a non-null sequence of the
 * executables involved and exposes it, while CircularDependencyException carries no data.
 */
using System;
using System.Collections.Generic;
using Zenlelio.WELVIREL.Contracts;

namespace Zenlelio.WELVIREL.Threading
{
	public sealed class DependencyException : Exception
	{
		private readonly IEnumerable<Executable> _Dependencies;

		public DependencyException(IEnumerable<Executable> dependencies)
		{
			Contract.Requires<ArgumentNullException>(dependencies != null, "dependencies");
			_Dependencies = dependencies;
		}

		public IEnumerable<Executable> Dependencies
		{
			get
			{
				return _Dependencies;
			}
		}
	}

	public sealed class CircularDependencyException : Exception
	{

	}
}
