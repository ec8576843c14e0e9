using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// A small game-like script: private engine messages, serialized fields, a coroutine or two.
public class Probe : MonoBehaviour
{
	public static List<string> sink = new List<string>();
	public Transform arm;
	public GameObject target;
	public List<int> numbers = new List<int>();
	public string armInAwake;
	public bool outerOnStart;
	List<string> log;

	void Say(string _s) { log.Add(name + " " + _s); }
	void Awake() { log = sink; armInAwake = arm == null ? null : arm.name; Say("Awake"); }
	void OnEnable() { Say("OnEnable"); }
	void Start()
	{
		Say("Start");
		if (outerOnStart)
			StartCoroutine(Outer());
	}
	void Update() { Say("Update"); }
	void LateUpdate() { Say("late " + Time.frameCount); }
	void OnDisable() { Say("OnDisable"); }
	void OnDestroy() { Say("OnDestroy"); }
	void Hit(int _damage) { Say("Hit " + _damage); }
	void Ping() { Say("Ping " + Time.frameCount); }

	IEnumerator Outer()
	{
		Say("outer " + Time.frameCount);
		yield return null;
		Say("null " + Time.frameCount);
		yield return StartCoroutine(Inner());
		Say("after inner");
		yield return new WaitForEndOfFrame();
		Say("eof " + Time.frameCount);
	}

	IEnumerator Inner()
	{
		yield return null;
		yield return null;
		Say("inner");
	}

	public IEnumerator Wait(float _seconds)
	{
		yield return new WaitForSeconds(_seconds);
		Say("waited " + Time.frameCount);
	}
}

[Collection("engine")]
public class EngineLifecycleTests
{
	static List<string> NewLog()
	{
		Probe.sink = new List<string>();
		return Probe.sink;
	}

	static void Frames(int _n)
	{
		for (int i = 0; i < _n; i++)
			Engine.Frame();
	}

	static void Gone(params UnityEngine.Object[] _objects)
	{
		foreach (UnityEngine.Object o in _objects)
			UnityEngine.Object.Destroy(o);
		Engine.Frame();
	}

	[Fact]
	public void LifecycleOrderAndDestroyAtEndOfFrame()
	{
		List<string> log = NewLog();
		GameObject a = new GameObject("a");
		a.SetActive(false);
		a.AddComponent<Probe>();
		GameObject b = new GameObject("b");
		b.AddComponent<Probe>();
		a.SetActive(true);
		Engine.Frame();
		b.SetActive(false);
		Engine.Frame();
		b.SetActive(true);
		Engine.Frame();
		Assert.Equal(new[] { "b Awake", "b OnEnable", "a Awake", "a OnEnable", "a Start", "b Start",
			"a Update", "b Update", "b OnDisable", "a Update", "b OnEnable", "a Update", "b Update" },
			log.Where(s => !s.Contains("late")));

		GameObject child = new GameObject("c");
		child.transform.SetParent(a.transform);
		Probe pa = a.GetComponent<Probe>();
		UnityEngine.Object.Destroy(a);
		Assert.True(a);
		Engine.Frame();
		Assert.True(a == null);
		Assert.False(pa);
		Assert.True(child == null);
		Assert.Equal(new[] { "a OnDisable", "a OnDestroy" }, log.Where(s => s.StartsWith("a ")).TakeLast(2));
		Gone(b);
	}

	[Fact]
	public void CoroutinesResumeOnNextFrameAfterNestedAndAtEndOfFrame()
	{
		List<string> log = NewLog();
		Probe p = new GameObject("r").AddComponent<Probe>();
		p.outerOnStart = true;
		int f = Time.frameCount + 1;
		Frames(6);
		List<string> run = log.Where(s => !s.Contains("Update") && !s.Contains("Start")).ToList();
		Assert.Contains("r outer " + f, run);
		Assert.Contains("r null " + (f + 1), run);
		Assert.InRange(run.IndexOf("r inner"), 0, run.IndexOf("r after inner") - 1);
		int eof = run.FindIndex(s => s.StartsWith("r eof"));
		Assert.Equal(run[eof - 1].Replace("late", "eof"), run[eof]);
		Gone(p.gameObject);
	}

	[Fact]
	public void WaitForSecondsAndInvokeRunOnScaledTime()
	{
		List<string> log = NewLog();
		Probe p = new GameObject("w").AddComponent<Probe>();
		Time.timeScale = 0.5f;
		try
		{
			p.StartCoroutine(p.Wait(0.1f));
			p.Invoke("Ping", 0.1f);
			Frames(9);
			Assert.DoesNotContain(log, s => s.StartsWith("w waited") || s.StartsWith("w Ping"));
			Frames(2);
			Assert.Contains(log, s => s.StartsWith("w waited"));
			Assert.Contains(log, s => s.StartsWith("w Ping"));
		}
		finally
		{
			Time.timeScale = 1f;
		}
		Gone(p.gameObject);
	}

	[Fact]
	public void SendMessageReachesPrivateMethodOfActiveObjectsOnly()
	{
		List<string> log = NewLog();
		Probe p = new GameObject("s").AddComponent<Probe>();
		p.gameObject.SendMessage("Hit", 3);
		p.gameObject.SetActive(false);
		p.gameObject.SendMessage("Hit", 4, SendMessageOptions.DontRequireReceiver);
		Assert.Equal(new[] { "s Hit 3" }, log.Where(s => s.Contains("Hit")));
		Gone(p.gameObject);
	}

	[Fact]
	public void InstantiateDeepCopiesAndRepointsInnerReferences()
	{
		NewLog();
		GameObject outside = new GameObject("outside");
		GameObject root = new GameObject("ship");
		GameObject arm = new GameObject("arm");
		arm.transform.SetParent(root.transform);
		Probe p = root.AddComponent<Probe>();
		p.arm = arm.transform;
		p.target = outside;
		p.numbers.Add(1);

		Probe copy = UnityEngine.Object.Instantiate(p);
		Assert.Equal("ship(Clone)", copy.gameObject.name);
		Assert.NotSame(arm.transform, copy.arm);
		Assert.Same(copy.transform.Find("arm"), copy.arm);
		Assert.Equal("arm", copy.armInAwake);
		Assert.Same(outside, copy.target);
		copy.numbers.Add(2);
		Assert.Equal(new[] { 1 }, p.numbers);
		Gone(root, copy.gameObject, outside);
	}

	[Fact]
	public void ViewBuildsObjectsComponentsAndFields()
	{
		string file = Path.Combine(GameRun.NewSave(), "wall.view");
		File.WriteAllText(file, string.Join("\n",
			". : Firewall FragmentThorus tag=Enemy layer=8",
			"\tballs = [@b0, @b1]",
			"\tfragments = [@head]",
			"\thead1 = @head",
			"head : SpriteRenderer",
			"\tSpriteRenderer.sortingOrder = 3",
			"b0",
			"b1 : inactive"));
		List<GameObject> roots = View.Build(file, "wall");
		Assert.Single(roots);
		GameObject wall = roots[0];
		Firewall fw = wall.GetComponent<Firewall>();
		Assert.Equal("wall", wall.name);
		Assert.Equal("Enemy", wall.tag);
		Assert.Equal(8, wall.layer);
		Assert.Same(wall.transform.Find("head").gameObject, fw.head1);
		Assert.Same(fw.head1.transform, wall.GetComponent<FragmentThorus>().fragments.Single());
		Assert.Equal(3, fw.head1.GetComponent<SpriteRenderer>().sortingOrder);
		Assert.Equal(new[] { "b0", "b1" }, fw.balls.Select(b => b.name));
		Assert.Same(wall.transform.GetChild(1).gameObject, fw.balls[0]);
		Assert.False(fw.balls[1].activeSelf);
		Assert.DoesNotContain(fw, Engine.Objects<Firewall>());
	}
}
