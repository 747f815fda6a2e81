/*
 * Base for deferred loading steps; subclasses do their work in Load.
 */
namespace SovietChallengeJavelin1980.Loaders
{
	public abstract class Loader
	{
		protected Loader()
		{
		}

		public abstract void Load();
	}
}
