// Stand-in for Unity's AssetBundle: no bundle files exist here, so none opens.
using System;

namespace UnityEngine
{
	public class AssetBundle : Object
	{
		public static AssetBundle CreateFromFile(string path) => null;
		public Object LoadAsset(string name, Type type) => null;
		public AssetBundleRequest LoadAssetAsync(string name, Type type) => new AssetBundleRequest { isDone = true };
		public void Unload(bool unloadAllLoadedObjects) { }
	}

	public class AssetBundleRequest : AsyncOperation
	{
		public Object asset => null;
	}
}
