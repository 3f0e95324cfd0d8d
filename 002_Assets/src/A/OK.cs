using System.Collections.Generic;
using UnityEngine;

namespace A
{
    /// <summary>
    /// 전투에 나오는 팀 하나: 아이콘, 팀 종류, 보상, 간격, 멤버.
    /// </summary>
    public interface OK
    {
        GameObject B();

        NK C();

        float D();

        float E();

        IEnumerable<UK> G();
    }
}
