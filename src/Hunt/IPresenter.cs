/*
 * What a hunt view asks of its presenter: home, hunt and a catch.
 */
namespace Hunt {
	public interface IPresenter {
		void OnHome();
		bool OnHunt();
		void CreatureCatched();
	}
}
