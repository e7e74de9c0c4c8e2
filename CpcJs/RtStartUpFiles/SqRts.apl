∇R←SqRts X
⍝ The square roots of the float vector X for a graph, with an HTML list that shows them; no
⍝ internet is used, so the internet error flag is 0.
R←0 ('<ul>',(∊(⊂'<li>'),¨(⍕¨X),¨(⊂' → '),¨(⍕¨X*0.5),¨⊂'</li>'),'</ul>') (X*0.5)
∇
