/// <summary>
/// 상품 구매 요청이 실패했을 때 서버가 돌려주는 RESULT_CODE.
/// </summary>
public static class E_PAYMENT_RESULT
{
    public const string HAS_VALID_FLAT_RATE_PRODUCT = "HAS_VALID_FLAT_RATE_PRODUCT";   // 정액 상품의 마지막 보상을 받기 전에는 재구매 불가
    public const string PACKAGE_PRODUCT_TERM = "PACKAGE_PRODUCT_TERM";                 // 패키지 상품은 구매 후 7일 동안 재구매 불가
}
