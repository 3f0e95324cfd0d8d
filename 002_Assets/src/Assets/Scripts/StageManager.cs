using System;
using System.Collections.Generic;
using A;
using LitJson2;

/// <summary>
/// 게임의 마스터 데이터(영웅, 레시피, 상점 상품 표)와 서버 목록을 가진 관리자.
/// 표는 KP 로 현재 언어의 것을 받으며 ("resource/" + 표 이름), 언어가 바뀌면 B(Action&lt;VLB&gt;) 로 다시 받는다.
/// </summary>
public sealed class StageManager : FU
{
	private string heroListJson = "[]";
	private Dictionary<int, KNB> heroesByIdx = new Dictionary<int, KNB>();
	private Dictionary<int, RecipeInfo> recipesByIdx = new Dictionary<int, RecipeInfo>();
	private List<MarketProductInfo> marketProducts = new List<MarketProductInfo>();

	// 로비에 들어가기 전에 표를 받는다 (MainDataManager 의 로딩 단계)
	public void RequestLobbyData(Action onLoaded)
	{
		Load(delegate(bool ok)
		{
			onLoaded();
		});
	}

	// 언어가 바뀌었을 때 표를 다시 받는다
	public void B(Action<VLB> onLoaded)
	{
		Load(delegate(bool ok)
		{
			VLB result = new VLB();
			result.RESULT = ok;
			onLoaded(result);
		});
	}

	// 서버 목록
	public void B(Action<List<WLB>> callback)
	{
		QP request = new QP("server/list");
		request.C<List<WLB>>(callback, delegate(string error)
		{
			callback(new List<WLB>());
		});
	}

	private void Load(Action<bool> onDone)
	{
		KP loader = new KP();
		loader.C("hero_list", new Action<string>(OnHeroList));
		loader.C("recipe_list", new Action<string>(OnRecipeList));
		loader.C("market_product", new Action<string>(OnMarketProducts));
		loader.B(onDone);
	}

	private void OnHeroList(string json)
	{
		heroListJson = json;
		heroesByIdx = new Dictionary<int, KNB>();
		foreach (KNB hero in JsonMapper.ToObject<List<KNB>>(json))
		{
			heroesByIdx[hero.HERO_IDX] = hero;
		}
	}

	private void OnRecipeList(string json)
	{
		recipesByIdx = new Dictionary<int, RecipeInfo>();
		foreach (RecipeInfo recipe in JsonMapper.ToObject<List<RecipeInfo>>(json))
		{
			recipesByIdx[recipe.RECIPE_IDX] = recipe;
		}
	}

	private void OnMarketProducts(string json)
	{
		marketProducts = JsonMapper.ToObject<List<MarketProductInfo>>(json);
	}

	// 영웅 표의 한 줄
	public KNB ghw(int heroIdx)
	{
		KNB hero;
		heroesByIdx.TryGetValue(heroIdx, out hero);
		return hero;
	}

	// 영웅 표의 한 줄로 만든 새 유닛 (호출한 쪽이 고쳐 쓴다)
	public UnitInfo ggz(int heroIdx)
	{
		foreach (UnitInfo unit in JsonMapper.ToObject<List<UnitInfo>>(heroListJson))
		{
			if (unit.HERO_IDX == heroIdx)
			{
				return unit;
			}
		}
		return null;
	}

	public RecipeInfo ghj(int recipeIdx)
	{
		RecipeInfo recipe;
		recipesByIdx.TryGetValue(recipeIdx, out recipe);
		return recipe;
	}

	public MarketProductInfo gih(string marketType, int productIdx)
	{
		foreach (MarketProductInfo product in marketProducts)
		{
			if (product.MARKET_TYPE == marketType && product.PRODUCT_IDX == productIdx)
			{
				return product;
			}
		}
		return null;
	}
}
